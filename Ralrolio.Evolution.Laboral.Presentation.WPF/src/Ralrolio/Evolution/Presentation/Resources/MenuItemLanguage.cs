namespace Ralrolio.Evolution.Presentation.Resources
{
    /// <summary>
    /// A language the program's texts and documents can be shown in: its culture code (the value
    /// stored as a centre's or worker's Idioma) and its name.
    /// </summary>
    public class MenuItemLanguage
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
