namespace Ralrolio.Core.Infraestructure.CrossCutting.Configuration
{
    /// <summary>
    /// One setting of the configuration store: its key and its text value.
    /// </summary>
    public class Config
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
