namespace Models.App
{
    /// <summary>
    /// Ties a ZalvoZoId to one device model and user.
    /// </summary>
    public class ZalvoZoIDBinding 
    {
        public string ZalvoZoId { get; set; }
        public string DeviceModel { get; set; }
        public string BindingStatu { get; set; }
        public string UserName { get; set; } = string.Empty;
    }
}
