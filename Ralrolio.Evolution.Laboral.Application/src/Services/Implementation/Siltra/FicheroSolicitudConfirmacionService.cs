/*
 * Builds a confirmation request from the response entries flagged for settlement confirmation and
 * returns the result of saving it. Each flagged entry becomes one company record and is marked
 * confirmed on the caller's list. The response files of those entries are passed to the bases
 * service before the request is saved through the inherited Guardar.
 */
using System.Collections.Generic;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public class FicheroSolicitudConfirmacionService : FicheroSiltraService, IFicheroSolicitudConfirmacionService
    {
        #region Atributos

        /// <summary>
        /// Bases service that receives the names of the response files confirmed during generation.
        /// </summary>
        private IFicheroBasesService FicheroBasesService { get; set; }

        #endregion

        #region Constructores

        public FicheroSolicitudConfirmacionService(IRepositoryFactory repositoryFactory,
            IFicheroBasesService ficheroBasesService, ITypeAdapter typeAdapter) : base(
            repositoryFactory, typeAdapter)
        {
            FicheroBasesService = ficheroBasesService;
        }

        #endregion

        #region Implementacion de IFicheroSolicitudConfirmacionService

        /// <summary>
        /// Mutates the DTOs in ficherosRespuesta by setting Confirmado; with no flagged entries,
        /// the factory gets an empty company list and the method still confirms an empty list and
        /// saves.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, IList<FicheroRespuestaSiltraListDto> ficherosRespuesta, bool solicitudRecepcionRNT)
        {
            IList<string> ficherosYaConfirmados = new List<string>();
            // Looked up once and passed unchanged to the factory as the request's authorised
            // party.
            var asr = repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId);

            IList<EmpresaSolicitudConfirmacion> empresas = new List<EmpresaSolicitudConfirmacion>();
            foreach (var f in ficherosRespuesta)
            {
                if (f.ConfirmarLiquidacion)
                {
                    var empresa = new EmpresaSolicitudConfirmacion();
                    empresa.WithCCC(f.CCC)
                        .WithRegimen(f.Regimen)
                        .WithPeriodoDesde(f.PeriodoDesde)
                        .WithPeriodoHasta(f.PeriodoHasta)
                        .WithTipoLiquidacion(f.TipoLiqudacion);

                    // The control date goes into the request only for L03 (arrears) settlements that
                    // carry one; one without a date is still included, just without it.
                    if (f.TipoLiqudacion == Laboral.Domain.Entities.Tramos.TipoLiquidacionEnum.L03 &&
                        f.FechaControlLiquidacion.HasValue) empresa.WithFechaControl(f.FechaControlLiquidacion.Value);

                    empresas.Add(empresa);

                    // The flag is set on the caller's DTO, so the caller sees which entries went
                    // into the request after this returns.
                    f.Confirmado = true;
                    ficherosYaConfirmados.Add(f.FicheroRespuesta);
                }
            }

            var ficheroSolicitudConfirmacion =
                FicheroSolicitudConfirmacionFactory.CreateFicheroSolicitudConfirmacion(asr, solicitudRecepcionRNT, empresas);

            // Runs after the request is built and before it is saved.
            FicheroBasesService.ConfirmarFicherosRNTBorrador(ficherosYaConfirmados);

            // Returns whatever the inherited Guardar yields for the built request and the external
            // reference.
            return Guardar(ficheroSolicitudConfirmacion, referenciaExterna);
        }

        #endregion
    }
}
