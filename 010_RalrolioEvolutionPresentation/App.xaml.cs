namespace Ralrolio.Evolution.Presentation
{
    public partial class App : System.Windows.Application
    {
    }
}
