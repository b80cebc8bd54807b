using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// Inherits RemoteFicheroSiltraService, so one instance serves both IFicheroSiltraService and
    /// IFicheroBasesService. The first type argument of Invoke picks the contract for each call.
    /// </summary>
    public class RemoteFicheroBasesService : RemoteFicheroSiltraService, IFicheroBasesService
    {
        public RemoteFicheroBasesService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #region IFicheroBasesService

        public void ConfirmarFicherosRNTBorrador(IList<string> ficheros)
        {
            Invoke<IFicheroBasesService>(p => p.ConfirmarFicherosRNTBorrador(ficheros));
        }

        /// <summary>
        /// Overloaded by GetRutaSiltra(EmpresaSelectableDto) below. Both overloads go to
        /// IFicheroBasesService.
        /// </summary>
        public string GetRutaSiltra(int idAutorizado)
        {
            return Invoke<IFicheroBasesService, string>(p => p.GetRutaSiltra(idAutorizado));
        }
        #endregion

        /// <summary>
        /// Arguments are passed by position, and several bools sit next to each other. Swapping two
        /// of them still compiles but sends the flags to the wrong parameters. liquidacion2 may be
        /// null.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna,
            DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion,
            bool indicadorRectificacion,
            bool solicitudRecepcionRNT, bool rectificacionFueraPlazo,
            string numeroLiquidacion, IList<EmpresaBasesDto> empresas,
            IList<TrabajadorBasesDto> trabajadores, IList<EmpresaSolicitudBorradorDto> empresasBorrador,
            bool IncluirTrabajadoresPracticas, string fullFileName, TipoLiquidacionEnum liquidacion1, TipoLiquidacionEnum? liquidacion2)
        {
            return Invoke<IFicheroBasesService, string>(p => p.GenerarFichero(
                  autorizadoSistemaRedId,  referenciaExterna,  fechaInicio,  fechaFin,  liquidacion,
                  indicadorRectificacion,  solicitudRecepcionRNT,  rectificacionFueraPlazo,
                 numeroLiquidacion,  empresas, trabajadores,  empresasBorrador,
                  IncluirTrabajadoresPracticas,  fullFileName,  liquidacion1,  liquidacion2));           

        }

        public Dictionary<string, string> GetCCC_CodigoEmpresaByAutorizado(int autorizadoRedId)
        {
            return Invoke<IFicheroBasesService, Dictionary<string, string>>(p => p.GetCCC_CodigoEmpresaByAutorizado(autorizadoRedId));
        }

        /// <summary>
        /// The result maps each EstadoTramo to an int count. regimen may be null and is forwarded
        /// as given.
        /// </summary>
        public Dictionary<EstadoTramo, int> GetContador(IList<int> idsEmpresas, int autorizadoSistemaRedId,
                            DateTime fechaInicio, DateTime fechaFin,
                            TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen,
                            bool incluirTrabajadoresPracticas)
        {
            return Invoke<IFicheroBasesService, Dictionary<EstadoTramo, int>>(p => p.
                    GetContador(idsEmpresas, autorizadoSistemaRedId, fechaInicio, fechaFin,
                     liquidacion, regimen, incluirTrabajadoresPracticas));
        }

        /// <summary>
        /// Both period bounds are nullable and are forwarded unchanged.
        /// </summary>
        public IList<ConsultaEnviosRealizadosFicherosBasesDto> GetFicherosBasesEnviados(DateTime? periodoInicio, DateTime? periodoFin)
        {
            return Invoke<IFicheroBasesService, IList<ConsultaEnviosRealizadosFicherosBasesDto>>(p => p.GetFicherosBasesEnviados(periodoInicio, periodoFin));
        }

        public IList<string> GetFicherosRNTBorradorConfirmados(IList<string> ficheros)
        {
            return Invoke<IFicheroBasesService, IList<string>>(p => p.GetFicherosRNTBorradorConfirmados(ficheros));
        }

        public decimal? GetImporteCalculado(FicheroRespuestaSiltraListDto fichero)
        {
            return Invoke<IFicheroBasesService, decimal?>(p => p.GetImporteCalculado(fichero));
        }

        public string GetNombreEmpresaByCCC(string ccc)
        {
            return Invoke<IFicheroBasesService, string>(p => p.GetNombreEmpresaByCCC(ccc));
        }

        public string GetRutaSiltra(EmpresaSelectableDto empresa)
        {
            return Invoke<IFicheroBasesService, string>(p => p.GetRutaSiltra(empresa));
        }


        public void LoadCCCTrabajadores(IList<TrabajadorBasesDto> trabajadores, DateTime fechaInicio, DateTime fechaFin)
        {
            Invoke<IFicheroBasesService>(p => p.LoadCCCTrabajadores(trabajadores, fechaInicio, fechaFin));
        }

        /// <summary>
        /// Gives the same result shape as GetContador, but takes an already loaded worker
        /// collection instead of the company, date and filter arguments.
        /// </summary>
        public Dictionary<EstadoTramo, int> ObtenerContador(ObservableCollection<TrabajadorBasesDto> trabajadores)
        {
            return Invoke<IFicheroBasesService, Dictionary<EstadoTramo, int>>(p => p.ObtenerContador(trabajadores));
        }

        /// <summary>
        /// Same name as ILecturaFicheroRLCService.ObtenerEmpresaPorCcc, but this call goes to
        /// IFicheroBasesService.
        /// </summary>
        public EmpresaLaboralListadoDto ObtenerEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroBasesService, EmpresaLaboralListadoDto>(p => p.ObtenerEmpresaPorCcc(ccc));
        }

        /// <summary>
        /// The last five bools are adjacent and keep the server's order. Swapping any two compiles
        /// without warning.
        /// </summary>
        public ResultadoEmpresasTrabajadoresDto ObtenerEmpresasyTrabajadores(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin,
            TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen, bool incluirTrabajadoresPracticas, bool empresasSinTramos,
            bool tramosPendientes, bool tramosEnviados, bool tramosAceptados, bool tramosRechazados)
        {
            return Invoke<IFicheroBasesService, ResultadoEmpresasTrabajadoresDto>(p => p.ObtenerEmpresasyTrabajadores(autorizadoSistemaRedId, fechaInicio, fechaFin,
             liquidacion, regimen, incluirTrabajadoresPracticas, empresasSinTramos, tramosPendientes, tramosEnviados, tramosAceptados, tramosRechazados));
        }
        public AutorizadoSistemaRedDto GetAutorizadoSistemaRed(int autorizadoSistemaRedId)
        {
            return Invoke<IFicheroBasesService, AutorizadoSistemaRedDto>(p => p.GetAutorizadoSistemaRed(autorizadoSistemaRedId));
        }
    }
}
