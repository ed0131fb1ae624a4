namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native templates.
        /// </summary>
        CustomTemplate,
    };


    /// <summary>
    /// Ad Position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top.
        /// </summary>
        Top,

        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// TopLeft.
        /// </summary>
        TopLeft,

        /// <summary>
        /// TopRight.
        /// </summary>
        TopRight,

        /// <summary>
        /// BottomLeft.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// BottomRight.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Center.
        /// </summary>
        Center
    };

    /// <summary>
    /// Gender for advertising.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Member order sets the values: Unknown 0, Male 1, Female 2. Reordering changes them.
        /// </summary>
        Unknown,

        Male,

        Female
    };
}
