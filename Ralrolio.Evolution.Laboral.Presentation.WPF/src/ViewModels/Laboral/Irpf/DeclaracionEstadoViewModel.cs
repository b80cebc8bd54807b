namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    using Caliburn.Micro;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;

    /// <summary>
    /// The dialog of the stages a return went through (Estado: SD, CD, RA, IM, FT, EC, PT, NP);
    /// Guardar stores them with the return and tells the caller to recalculate (HayCambios).
    /// </summary>
    public class DeclaracionEstadoViewModel : Screen
    {
        public DeclaracionEstadoViewModel(IDeclaracionService declaracionService, IEventAggregator eventAggregator, DeclaracionDto modelo)
        {
            DeclaracionService = declaracionService;
            EventAggregator = eventAggregator;
            Modelo = modelo;
            Estado = modelo.Estado ?? new EstadoDeclaracionDto();
            DisplayName = $"{modelo.Apellidos + " " + modelo.Nombre}, {Labels.Ejercicio} {modelo.Ejercicio}";
        }

        private IDeclaracionService DeclaracionService { get; set; }

        private IEventAggregator EventAggregator { get; set; }

        public DeclaracionDto Modelo { get; private set; }

        public EstadoDeclaracionDto Estado { get; private set; }

        public bool HayCambios { get; private set; }

        public void Guardar()
        {
            Modelo.Estado = Estado;
            Modelo = DeclaracionService.SaveOrUpdate(Modelo);
            HayCambios = true;
            TryClose(true);
        }

        public void Cancelar()
        {
            TryClose(false);
        }
    }
}
