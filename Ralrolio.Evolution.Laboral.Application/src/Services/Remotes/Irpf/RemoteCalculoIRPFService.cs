/*
 * Implements ICalculoIRPFService on top of RemoteBaseService, typed for DatosCalculoIRPF and
 * DatosCalculoIRPFDto. Each member written here forwards to the inherited Invoke helper as a
 * lambda that calls the same member with the same arguments. Members that return a value use
 * Invoke with a result type and return that value unchanged, while void members use the overload
 * with one type argument. The class adds no state or validation of its own, so every calculation
 * and lookup happens wherever Invoke sends the call.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using System;
using System.Linq;
using System.ServiceModel;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Irpf
{
    public class RemoteCalculoIRPFService : RemoteBaseService<DatosCalculoIRPF, DatosCalculoIRPFDto, ICalculoIRPFService>,
    ICalculoIRPFService
    {
        /// <summary>
        /// Only forwards the provider to RemoteBaseService.
        /// </summary>
        public RemoteCalculoIRPFService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public event NominasServiceDelegates.IRPFCalculado OnIRPFCalculado;

        /// <summary>
        /// This overload returns an updated trabajador listing and takes the period as a DateTime.
        /// causasAAplicar is captured in the lambda as given, so a null collection or an empty one
        /// reaches the target unchanged.
        /// </summary>
        public TrabajadorListadoDto CalculateIRPF(TrabajadorListadoDto trabajador, DateTime periodo, bool actualizarNuevoIRPFCalculado, bool calculoIRPFConRegularizacion, System.Collections.ObjectModel.ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasAAplicar)
        {
            return Invoke<ICalculoIRPFService, TrabajadorListadoDto>(p => p.CalculateIRPF(trabajador, periodo, actualizarNuevoIRPFCalculado, calculoIRPFConRegularizacion, causasAAplicar));
        }

        /// <summary>
        /// This overload returns the computed amount as a decimal and takes month and year as
        /// separate integers, which are not range-checked here. Omitted optional arguments keep
        /// their defaults, so CalculateIRPF(t, f, mes, anyo, d) forwards guardarHistorico false and
        /// causasRegularizacion null.
        /// </summary>
        public decimal CalculateIRPF(TrabajadorDto trabajador, FichaDto ficha, int mes, int anyo, DatosParaCalculoIRPF datosParaCalculoIRPF, bool guardarHistorico = false, System.Collections.ObjectModel.ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasRegularizacion = null)
        {
            return Invoke<ICalculoIRPFService, decimal>(p => p.CalculateIRPF(trabajador, ficha, mes, anyo, datosParaCalculoIRPF, guardarHistorico, causasRegularizacion));
        }

        /// <summary>
        /// calculoFiniquito defaults to null and recalculoPagas to false, and both are forwarded
        /// even when omitted. Nothing from the calculation is returned to the caller.
        /// </summary>
        public void CalculateIRPFAutomatico(BaseDto trabajador, DateTime periodo, CalculoFiniquitos calculoFiniquito = null, bool recalculoPagas = false)
        {
            Invoke<ICalculoIRPFService>(p => p.CalculateIRPFAutomatico(trabajador, periodo, calculoFiniquito, recalculoPagas));
        }        

        /// <summary>
        /// The query object itself is captured by the lambda and handed to Invoke; this method
        /// never enumerates it.
        /// </summary>
        public void Delete(IQueryable<DatosCalculoIRPF> datosCalculoIrpfs)
        {
            Invoke<ICalculoIRPFService>(p => p.Delete(datosCalculoIrpfs));
        }

        public DatosCalculoIRPFDto GetDatosCalculoIRPFAnterior(int mes, int anyo, int trabajadorId, int fichaId)
        {
            return Invoke<ICalculoIRPFService, DatosCalculoIRPFDto>(p => p.GetDatosCalculoIRPFAnterior(mes, anyo, trabajadorId, fichaId));
        }

        public EmpresaDto GetEmpresaDeTrabajador(int idTrabajador)
        {
            return Invoke<ICalculoIRPFService, EmpresaDto>(p => p.GetEmpresaDeTrabajador(idTrabajador));            
        }

        public FichaDto GetFicha(int idFicha)
        {
            return Invoke<ICalculoIRPFService, FichaDto>(p => p.GetFicha(idFicha));            
        }

        public bool GetSiCalculoAutomaticoIRPF(TrabajadorCentroDto centro)
        {
            return Invoke<ICalculoIRPFService, bool>(p => p.GetSiCalculoAutomaticoIRPF(centro));
        }

        /// <summary>
        /// This check and the Tiene... checks below return the boolean from Invoke unchanged. None
        /// of them caches a result, so calling one again runs Invoke again.
        /// </summary>
        public bool ImporteIrpfYaCalculado(int mes, int anyo, int fichaId)
        {
            return Invoke<ICalculoIRPFService, bool>(p => p.ImporteIrpfYaCalculado(mes, anyo, fichaId));
        }

        public bool TieneDatosCalculoIRPFConCambioLegislacion(int mes, int anyo, int trabajadorId, int fichaId)
        {
            return Invoke<ICalculoIRPFService, bool>(p => p.TieneDatosCalculoIRPFConCambioLegislacion(mes, anyo, trabajadorId, fichaId));
        }

        public bool TieneDatosCalculoIRPFMesActual(int mes, int anyo, int trabajadorId, int fichaId)
        {
            return Invoke<ICalculoIRPFService, bool>(p => p.TieneDatosCalculoIRPFMesActual(mes, anyo, trabajadorId, fichaId));
        }

        public bool TieneRetribucionesAnteriores(int mes, int ejercicio, int trabajadorId)
        {
            return Invoke<ICalculoIRPFService, bool>(p => p.TieneRetribucionesAnteriores(mes, ejercicio, trabajadorId));
        }
    }    
}
