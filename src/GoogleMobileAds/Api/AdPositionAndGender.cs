namespace GoogleMobileAds.Api {

  /// <summary>
  /// Ad position, determines where to position the ad.
  /// </summary>
  public enum AdPosition {
    Top,
    Bottom
  }

  /// <summary>
  /// Gender, used for demographic targeting of ad serving.
  /// </summary>
  public enum Gender {
    /// <summary>
    /// Unknown is the first member, so it is the default Gender value.
    /// </summary>
    Unknown,
    Male,
    Female
  }
}
