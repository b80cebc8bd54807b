/*
 * Counts the workers who have positive arrears for the second, third and fourth earlier periods,
 * and supplies the conversions between the stored IRPF accumulated record and its dto. The three
 * counting methods follow one path. First they filter the given records in memory down to the
 * IdFicha values whose arrears amounts for one period are positive. Then they count the Trabajador
 * entities from the repository whose Fichas include any of those ids. Cloning produces an unsaved
 * dto that links back to its source record. EntityFromDto picks between a factory-made entity and
 * a loaded one by dto.IsNew, and copies plain values before it resolves the three references.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <summary>
    /// Implementation of AcumuladoIRPFService.
    /// </summary>
    public partial class AcumuladoIRPFService
    {

        #region Private Methods

        // El total será aquella ficha que al menos tenga una propiedad informada. 
        // Consideramos que no hay que tener en cuenta el Id del Atraso_1
        private int GetNumPersonasConAtrasosAnterior_2(IList<AcumuladoIRPF> acumuladosE)
        {
            // A record qualifies when any one of its three _2 amounts is above zero; null, zero
            // and negative values all count as not informed. Example: Percepciones 0, Retenciones
            // null and DescuentoSegSocial 12.5 qualify through the last amount. The Atraso_1
            // amounts play no part. The list can hold the same IdFicha more than once when several
            // records share a ficha, but the Contains test below only asks whether an id is
            // present.
            List<int> fichasConAcumuladosConAtrasosAnterior_2 = acumuladosE.Where(a =>
                                                                        (a.AtrasosAnterior_2PercepcionesDinerarias != null && a.AtrasosAnterior_2PercepcionesDinerarias> 0)
                                                                        ||
                                                                        (a.AtrasosAnterior_2RetencionesDinerarias != null && a.AtrasosAnterior_2RetencionesDinerarias > 0)
                                                                        ||
                                                                        (a.AtrasosAnterior_2DescuentoSegSocial != null && a.AtrasosAnterior_2DescuentoSegSocial > 0)
                                                                        ).Select(a => a.IdFicha).ToList();

            // When no record qualifies the answer is 0 anyway, so returning here skips loading
            // every worker from the repository.
            if (fichasConAcumuladosConAtrasosAnterior_2.Count == 0) return 0;

            // Workers are counted, not fichas. A worker passes when at least one of its Fichas is
            // in the list, so a worker whose fichas 7 and 9 both qualify adds 1, not 2. A
            // qualifying IdFicha that belongs to no worker returned by GetAll adds nothing.
            return (RepositoryFactory.GetAll<Trabajador>()
                    .Where(t => t.Fichas.Where(f => fichasConAcumuladosConAtrasosAnterior_2.Contains(f.Id)).Count() > 0 ).Count());

        }

        // El total será aquella ficha que al menos tenga una propiedad informada. 
        // Consideramos que no hay que tener en cuenta el Id del Atraso_1
        private int GetNumPersonasConAtrasosAnterior_3(IList<AcumuladoIRPF> acumuladosE) 
        {
            // This is the same test as the _2 count, applied to the three _3 amounts. A record
            // with all three _3 amounts null or at most zero is dropped, even if its other periods
            // have positive arrears.
            List<int> fichasConAcumuladosConAtrasosAnterior_3 = acumuladosE.Where(a =>
                                                                        (a.AtrasosAnterior_3PercepcionesDinerarias != null && a.AtrasosAnterior_3PercepcionesDinerarias > 0)
                                                                            ||
                                                                        (a.AtrasosAnterior_3RetencionesDinerarias != null && a.AtrasosAnterior_3RetencionesDinerarias > 0)
                                                                            ||
                                                                        (a.AtrasosAnterior_3DescuentoSegSocial != null && a.AtrasosAnterior_3DescuentoSegSocial > 0)
                                                                        ).Select(a => a.IdFicha).ToList();

            // An empty list returns 0 before any workers are read.
            if (fichasConAcumuladosConAtrasosAnterior_3.Count == 0) return 0;

            // Matching records from two different fichas of one worker still add a single person
            // to the total.
            return (RepositoryFactory.GetAll<Trabajador>()
                    .Where(t => t.Fichas.Where(f => fichasConAcumuladosConAtrasosAnterior_3.Contains(f.Id)).Count() > 0).Count());

        }

        // El total será aquella ficha que al menos tenga una propiedad informada. 
        // Consideramos que no hay que tener en cuenta el Id del Atraso_1
        private int GetNumPersonasConAtrasosAnterior_4(IList<AcumuladoIRPF> acumuladosE) 
        {
            // This is the same qualifying rule, applied to the three _4 amounts; one positive
            // amount is enough.
            List<int> fichasConAcumuladosConAtrasosAnterior_4 = acumuladosE.Where(a =>
                                                                        (a.AtrasosAnterior_4PercepcionesDinerarias != null && a.AtrasosAnterior_4PercepcionesDinerarias > 0)
                                                                            ||
                                                                        (a.AtrasosAnterior_4RetencionesDinerarias != null && a.AtrasosAnterior_4RetencionesDinerarias > 0)
                                                                            ||
                                                                        (a.AtrasosAnterior_4DescuentoSegSocial != null && a.AtrasosAnterior_4DescuentoSegSocial > 0)
                                                                        ).Select(a => a.IdFicha).ToList();

            // An empty list returns 0 and skips the repository read.
            if (fichasConAcumuladosConAtrasosAnterior_4.Count == 0) return 0;

            // Each worker adds at most 1, however many of its fichas qualify for the _4 period.
            return (RepositoryFactory.GetAll<Trabajador>()
                    .Where(t => t.Fichas.Where(f => fichasConAcumuladosConAtrasosAnterior_4.Contains(f.Id)).Count() > 0).Count());

        }

        #endregion Private Methods

        #region AcumuladoIRPFDto Clone

        /// <summary>
        /// Builds a new dto from a stored record; Id is not set, so saving it creates a separate
        /// record that points back through IdOriginal: to the record's own original, or to the
        /// record itself when it is an original. Returns null when no record has this id.
        /// </summary>
        public override AcumuladoIRPFDto Clone(int entityId)
        {
            //get the entity for cloning and return its dto
            var entity = RepositoryFactory.GetById<AcumuladoIRPF>(entityId);
            // A missing id gives null rather than an exception, so callers must test the result
            // before using it.
            if (entity == null) return null;

            // Editable is always false on the copy, whatever the source record holds. Trabajador
            // and Contrato are projected to their dtos through TypeAdapter, and the rest are plain
            // value copies. For IdOriginal, a record with Id 15 and no IdOriginal gives 15, and a
            // copy with IdOriginal 15 also gives 15. So clones of clones all point to the first
            // record in the chain.
            return new AcumuladoIRPFDto
            {
                //clone entity
                IdTrabajador = entity.IdTrabajador,
                Trabajador = entity.Trabajador.ProjectedAs<TrabajadorDto>(TypeAdapter),
                Anyo = entity.Anyo,
                Mes = entity.Mes,
                Editable = false,
                IdFicha = entity.IdFicha,
                Contrato = entity.Contrato.ProjectedAs<ContratoDto>(TypeAdapter),
                DuracionContratoDias = entity.DuracionContratoDias,
                DuracionContratoMeses = entity.DuracionContratoMeses,
                ContratoTiempoParcial = entity.ContratoTiempoParcial,
                IRPF = entity.IRPF,
                Retribuciones = entity.Retribuciones,
                Retenciones = entity.Retenciones,
                ValoracionEnEspecie = entity.ValoracionEnEspecie,
                IngresoACuentaEnEspecie = entity.IngresoACuentaEnEspecie,
                IngresoRepercutidoEnEspecie = entity.IngresoRepercutidoEnEspecie,
                PagasExtraPercepcionesDinerarias = entity.PagasExtraPercepcionesDinerarias,
                PagasExtraRetencionesDinerarias = entity.PagasExtraRetencionesDinerarias,
                ILTPercepcionesDinerarias = entity.ILTPercepcionesDinerarias,
                ILTRetencionesDinerarias = entity.ILTRetencionesDinerarias,
                ILTValoracionPercepcionesEnEspecie = entity.ILTValoracionPercepcionesEnEspecie,
                ILTIngresosACuenta = entity.ILTIngresosACuenta,
                ILTIngresosACuentaRepercutidos = entity.ILTIngresosACuentaRepercutidos,
                AtrasosActualPercepcionesDinerarias = entity.AtrasosActualPercepcionesDinerarias,
                AtrasosActualRetencionesDinerarias = entity.AtrasosActualRetencionesDinerarias,
                AtrasosAnterior_1PercepcionesDinerarias = entity.AtrasosAnterior_1PercepcionesDinerarias,
                AtrasosAnterior_1RetencionesDinerarias = entity.AtrasosAnterior_1RetencionesDinerarias,
                AtrasosAnterior_1DescuentoSegSocial = entity.AtrasosAnterior_1DescuentoSegSocial,
                AtrasosAnterior_2PercepcionesDinerarias = entity.AtrasosAnterior_2PercepcionesDinerarias,
                AtrasosAnterior_2RetencionesDinerarias = entity.AtrasosAnterior_2RetencionesDinerarias,
                AtrasosAnterior_2DescuentoSegSocial = entity.AtrasosAnterior_2DescuentoSegSocial,
                AtrasosAnterior_3PercepcionesDinerarias = entity.AtrasosAnterior_3PercepcionesDinerarias,
                AtrasosAnterior_3RetencionesDinerarias = entity.AtrasosAnterior_3RetencionesDinerarias,
                AtrasosAnterior_3DescuentoSegSocial = entity.AtrasosAnterior_3DescuentoSegSocial,
                AtrasosAnterior_4PercepcionesDinerarias = entity.AtrasosAnterior_4PercepcionesDinerarias,
                AtrasosAnterior_4RetencionesDinerarias = entity.AtrasosAnterior_4RetencionesDinerarias,
                AtrasosAnterior_4DescuentoSegSocial = entity.AtrasosAnterior_4DescuentoSegSocial,
                DescuentosSeguridadSocial = entity.DescuentosSeguridadSocial,
                DietasGastosViajes = entity.DietasGastosViajes,
                IndemnizacionDespido = entity.IndemnizacionDespido,
                AportacionEmpresaRD4392007 = entity.AportacionEmpresaRD4392007,
                OtrasRetribucionesImporte = entity.OtrasRetribucionesImporte,
                EnEspecie = entity.EnEspecie,
                AportacionEmpresaPlanesPensiones = entity.AportacionEmpresaPlanesPensiones,
                AportaconEmpresaMutuaPreSoc = entity.AportaconEmpresaMutuaPreSoc,
                DerechosPasivosMutualidad = entity.DerechosPasivosMutualidad,
                DescuentosPrestamos = entity.DescuentosPrestamos,
                DescuentosEmbargos = entity.DescuentosEmbargos,
                CDImagen = entity.CDImagen,
                RetenDImagen = entity.RetenDImagen,
                CDImagenEnEspecie = entity.CDImagenEnEspecie,
                ImgresoACuentaEnEspecie = entity.ImgresoACuentaEnEspecie,
                IngresoRepercutidoCDImagenEnEspecie = entity.IngresoRepercutidoCDImagenEnEspecie,
                IdOriginal = entity.IdOriginal ?? entity.Id

            };
        }

        #endregion AcumuladoIRPFDto Clone

		#region AcumuladoIRPFDto Delete

        /// <summary>
        /// This only forwards to the base deletion and adds no rule for this entity.
        /// </summary>
        public override void Delete(int entityId)
        {
            base.Delete(entityId);
        }

        #endregion AcumuladoIRPFDto Delete

        #region AcumuladoIRPFDto to AcumuladoIRPF conversion routines (except Id property)

        /// <summary>
        /// A new dto gets a fresh entity from AcumuladoIRPFFactory. Otherwise the stored entity is
        /// loaded by dto.Id and overwritten. The value copy runs first, and its returned instance
        /// is the one that gets the Trabajador, Contrato and subclave references. CopyReference
        /// resolves each reference by its property name, so that name must match the property on
        /// both types.
        /// </summary>
        public override AcumuladoIRPF EntityFromDto(AcumuladoIRPFDto dto)
        {
            AcumuladoIRPF entity;

            //get or create new entity
            if (dto.IsNew)
                entity = AcumuladoIRPFFactory.CreateAcumuladoIRPF();
            else
                entity = RepositoryFactory.GetById<AcumuladoIRPF>(dto.Id);


            //map the values from dto to destination entity
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
			
            //copy Trabajador
            entity.Trabajador = CopyReference<AcumuladoIRPF, AcumuladoIRPFDto, Trabajador>(entity, dto, "Trabajador");

            //Contrato
            entity.Contrato = CopyReference<AcumuladoIRPF, AcumuladoIRPFDto, Contrato>(entity, dto, "Contrato");

            //OtrasRetribucionesImporteSubclaveClaveL
            entity.OtrasRetribucionesImporteSubclaveClaveL = CopyReference<AcumuladoIRPF, AcumuladoIRPFDto, SubClavePercepcionIrpf>(entity, dto, "OtrasRetribucionesImporteSubclaveClaveL");
           // Nothing is persisted in this method; it only returns the mapped entity.
           return entity;
        }

        #endregion AcumuladoIRPFDto to AcumuladoIRPF conversion routines (except Id property)

        #region NewDto

        /// <summary>
        /// No defaults are set here, so every property keeps the value the dto class gives it when
        /// it is constructed.
        /// </summary>
        public override AcumuladoIRPFDto NewDto()
        {
            var baseDto = new AcumuladoIRPFDto();
            // The fresh dto comes back without any repository lookup.
            return baseDto;
        }

        #endregion NewDto

        #region AcumuladoIRPFDto GetById

        /// <summary>
        ///This function is marked as virtual to be overriden in subclass. 
        ///     Otherwise base.GetById() should be used instead
        /// </summary>
        /// <param name="entityId"></param>
        /// <returns></returns>
        public override AcumuladoIRPFDto GetById(int entityId)
        {
            // The result is exactly what the base lookup returns; this override adds no mapping or
            // checks of its own.
            return base.GetById(entityId);
        }       

        #endregion AcumuladoIRPFDto GetById

        #region AcumuladoIRPFDto Validations/Check Methods

        /// <summary>
        /// Check for already created  AcumuladoIRPF, including all null values
        /// </summary>
        /// <param name="entity">the model</param>
        protected override void CheckDuplicateEntity(AcumuladoIRPF entity)
        {
            // The duplicate check is left wholly to the base implementation, with no extra
            // uniqueness rule for this entity.
            base.CheckDuplicateEntity(entity);
        }
        #endregion AcumuladoIRPFDto Validations/Check Methods
    }
}
