namespace BeltaFen.Core.Models
{
    /// <summary>
    /// An entry of a reference list (vehicle types, payment types, companies).
    /// </summary>
    public class SystemSetting
    {
        public int? Id { get; set; }

        public string Display { get; set; }
    }
}
