namespace Ralrolio.Evolution.Presentation
{
    public partial class App : System.Windows.Application
    {
        public App()
        {
            // The bootstrapper hooks the start of this application and shows the shell.
            new AppBootstrapper();
        }
    }
}
