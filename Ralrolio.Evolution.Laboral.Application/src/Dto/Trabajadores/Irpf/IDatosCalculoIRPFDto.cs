/*
 * Contract for an IRPF withholding calculation object. CargaTrabajador takes the worker, the file,
 * the calculation inputs, a foral percentage and a previous DatosCalculoIRPFDto, and the
 * regularisation causes are optional.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    public interface IDatosCalculoIRPFDto
    {
        void CargaTrabajador(TrabajadorDto trabajador, FichaDto ficha, DatosParaCalculoIRPF datosParaCalculoIRPF, Domain.Entities.Maestros.PorcentajeIRPF porcentajeForal, DatosCalculoIRPFDto calculoAnterior, ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasRegularizacion = null);

        string Validacion();

        void GenerarCalculos();

        ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> GetCausasRegularizacion();

        IList<bool> GetValorCausas();

        void SetANYO(int anyo);

        void SetMes(int mes);

        /// <summary>
        /// Read-only property; it is the only property in the contract, and every other member is a
        /// method.
        /// </summary>
        decimal GetTIPO { get; }

        void SetNotas(string notas);
    }
}
