/// <summary>
/// Holds fixed display text: the kit name, one description per weapon slot and two help notes.
/// </summary>
public static class Strings
{
	public static string  name = "ProWeapons Kit : FPS";
	
	/// <summary>
	/// Indexed by weapon slot, with "\n" for line breaks; the seventh slot is string.Empty.
	/// </summary>
	public static string[] weaponDesc = new string[]
	{
		"-Rapid-fire multi-barrel machine gun\n-Very accurate on short bursts\n-Inaccuracy increases on spray",
		"-Missile Launcher locks targets\n-Missile automatically finds a target if not locked\n-Right-Click to De-Lock the curent target",
		"-Automatic weapon\n-Very accurate on short bursts\n-Inaccuracy increases on spray\n-Right-Click to zoom in",
		
		"-Launches grenades which detonate upon collision\n-If no collision untill a set time, it will detonate\n-Right-Click to zoom in",
		"-Launches grenades which detonate after a set time\n-Right-Click to zoom in",
		"-Fires 10 bullets per shot\n-Bullets are scattered randomly\n-Very effective short range weapon",
		string.Empty,
		"-A simple rocket launcher\n-No target locking\n-Missile moves along the launch direction"
	};
	
	/// <summary>
	/// Both notes are plain display strings with no formatting placeholders.
	/// </summary>
	public static string animNote = "'Weapon-Animations' NOT Needed\nScript-Generated Weapon Effects";
	public static string scrollNote = "Scroll Middle-Mouse Button to Change Weapons";
}
