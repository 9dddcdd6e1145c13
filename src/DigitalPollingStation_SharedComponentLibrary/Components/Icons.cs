/*
 * Each constant is a complete Font Awesome style-and-icon class pair. It can go into a class
 * attribute as is, the way Menu uses its Icon parameter.
 */
namespace DigitalPollingStation_SharedComponentLibrary.Components
{
    /// <summary>
    /// The tile icons, as Font Awesome class strings.
    /// </summary>
    public static class Icons
    {
        public const string GeneralSettings = "fa-solid fa-gear";
        public const string DataUploads = "fa-solid fa-upload";
        public const string Elections = "fa-solid fa-check-to-slot";
        public const string VoterIdentification = "fa-solid fa-id-card";
        public const string ReportsExports = "fa-solid fa-file-export";
        public const string Archiving = "fa-solid fa-box-archive";
    }
}
