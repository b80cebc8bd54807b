namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// One choice of a yes/no/inherited list: its text and its value (null for the inherited one).
    /// </summary>
    public class BoolValue
    {
        public string DisplayName { get; set; }

        public bool? Value { get; set; }
    }
}
