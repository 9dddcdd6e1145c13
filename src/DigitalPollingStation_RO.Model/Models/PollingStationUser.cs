namespace DigitalPollingStation_RO.Model.Models
{
    /// <summary>
    /// A user of the polling station applications, with the elections and stations they are
    /// assigned to.
    /// </summary>
    public class PollingStationUser
    {
        public int UserId { get; set; }
        public string Forename { get; set; } = string.Empty;
        public string Surname { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public bool LockedOut { get; set; }
        public DateTime LastLogin { get; set; }
        public List<UserAssignment> UserAssignments { get; set; } = new List<UserAssignment>();
    }
}
