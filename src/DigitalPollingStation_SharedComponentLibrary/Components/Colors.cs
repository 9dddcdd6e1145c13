namespace DigitalPollingStation_SharedComponentLibrary.Components
{
    /// <summary>
    /// The tile colours, as CSS colour strings.
    /// </summary>
    public static class Colors
    {
        public const string Grey = "#6C757D";
        public const string Teal = "#00807F";
        public const string Maroon = "#800020";
        public const string Purple = "#5E2B7E";
        public const string Orange = "#C75B12";
    }
}
