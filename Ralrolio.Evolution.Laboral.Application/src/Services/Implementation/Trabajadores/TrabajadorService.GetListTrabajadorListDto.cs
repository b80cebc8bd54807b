/*
 * Maps parameter and payment-form DTOs back onto worker entities, rebuilds a contract's extension
 * history, creates the DTO for a new worker, and builds the flat worker list for one company. Each
 * mapper loads the existing entity by Id, or creates one through TrabajadorFactory when the DTO is
 * new, then copies values and child collections onto it. The list method emits one row per worker
 * ficha. When the bonus or department flag is set, it emits one row per bonus code and per
 * department instead. Both flags are instance state, so they must be set before
 * GetListTrabajadorListDto is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Domain.Specifications.Maestros;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Specifications;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService :
        BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Save

        /// <summary>
        /// Child parts are rebuilt and attached only when they are new or carry changes; otherwise
        /// the loaded entity keeps its current children.
        /// </summary>
        private DatosParametros GetDatosParametrosFromDatosParametrosDto(DatosParametrosDto dto)
        {
            var result = dto.IsNew ? TrabajadorFactory.CreateDatosParametros() : RepositoryFactory.GetById<DatosParametros>(dto.Id);
            
            if ((dto.IndicadoresCalculo.IsNew) || (dto.IndicadoresCalculo.HasChangesWithAggregates))
                result.WithIndicadoresCalculo(GetIndicadoresCalculoFromIndicadoresCalculoDto(dto.IndicadoresCalculo));

            if ((dto.FormasPago.IsNew) || (dto.FormasPago.HasChangesWithAggregates))
                result.WithDatosFormasPago(GetFormaPagoFromFormaPagoDto(dto.FormasPago));

            return result;
        }

        private IndicadoresCalculo GetIndicadoresCalculoFromIndicadoresCalculoDto(IndicadoresCalculoDto dto)
        {
            var result = dto.IsNew ? TrabajadorFactory.CreateIndicadoresCalculo() : RepositoryFactory.GetById<IndicadoresCalculo>(dto.Id);
            // Scalar values are copied first; the condition collection is synchronized afterwards
            // against the copied entity.
            result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<IndicadoresCalculo, IndicadoresCalculoDto>(result, dto);
            // The factory method creates entries for new DTO items, AddCondicionCalculo attaches
            // them, and FillTipoCondicionCalculoTrabajador resolves each entry's condition type
            // after it is filled.
            EntitiesFromDtos(
                result.CondicionesCalculoTrabajador,
                dto.CondicionesCalculoTrabajador,
                TrabajadorFactory.CreateCondicionCalculoTrabajador,
                result.AddCondicionCalculo,
                FillTipoCondicionCalculoTrabajador,
                true);
            return result;
        }

        /// <summary>
        /// The condition type is loaded from the repository by the DTO's Id, so the entity
        /// references a persisted TipoCondicionCalculoTrabajador. A null condition in the DTO
        /// clears the assignment.
        /// </summary>
        private void FillTipoCondicionCalculoTrabajador(
            CondicionCalculoTrabajador condicionCalculoTrabajador,
            CondicionCalculoTrabajadorDto dto)
        {
            if (dto.CondicionCalculo == null)
            {
                condicionCalculoTrabajador.UnassignCondicionCalculo();
            }
            else
            {
                condicionCalculoTrabajador.AssignCondicionCalculo(
                    RepositoryFactory.GetById<TipoCondicionCalculoTrabajador>(dto.CondicionCalculo.Id));
            }
        }

        private DatosFormasPago GetFormaPagoFromFormaPagoDto(DatosFormasPagoDto dto)
        {
            var result = dto.IsNew ? TrabajadorFactory.CreateDatosFormasPago() : RepositoryFactory.GetById<DatosFormasPago>(dto.Id);

            result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<DatosFormasPago, DatosFormasPagoDto>(result, dto);

            // The bank account reference is set separately through CopyReference, which receives
            // the property name as a string literal. Renaming CuentaPagoCentro therefore also
            // requires changing this literal.
            result.CuentaPagoCentro = CopyReference<DatosFormasPago, DatosFormasPagoDto, CuentaBanco>(result, dto, "CuentaPagoCentro");


            // Payment account rows are synchronized without a fill callback, and the final flag is
            // false, unlike the condition list above.
            EntitiesFromDtos(
                result.DatosCCCPago,
                dto.DatosCCCPago, 
                TrabajadorFactory.CreateDatosCuentaPago,
                result.AddDatosCCCPago,
                false);

            return result;
        }
        #endregion

        #region Load

        /// <summary>
        /// The collection is guaranteed to exist and be empty before items are added. A null or
        /// empty DTO history therefore leaves an empty list rather than the previous extensions.
        /// </summary>
        private void FillHistoricoDeProrrogas(DatosContrato entity, DatosContratoDto dto)
        {
            if (entity.HistoricoDeProrrogas == null)
            {
                entity.HistoricoDeProrrogas = new System.Collections.ObjectModel.ObservableCollection<ProrrogaContrato>();
            }
            else
            {
                entity.HistoricoDeProrrogas.Clear();
            }

            if ((dto == null)
                || (dto.HistoricoDeProrrogas == null)
                || (dto.HistoricoDeProrrogas.Count <= 0))
                return;

            foreach (var item in dto.HistoricoDeProrrogas)
            {
                entity.AddProrogaContrato(GetProrrogaFromProrrogaDto(item));
            }
        }


        #endregion


        /// <summary>
        /// A worker cannot be created without its company context, so callers must use
        /// NewTrabajadorDto.
        /// </summary>
        public override TrabajadorDto NewDto()
        {
            throw new InvalidOperationException("Must call to NewTrabajadorDto");
        }

        /// <summary>
        /// With a company, the worker receives calculation conditions, the default IRPF perception
        /// key, the company, document type Id 1, Spain as nationality, and the next worker code.
        /// Without a company, only a bare worker with one ficha created from 1 is built, and the
        /// code stays empty.
        /// </summary>
        public TrabajadorDto NewTrabajadorDto(BaseDto empresa)
        {
            Trabajador trabajador = null;
            string codigo = string.Empty;

            if (empresa != null)
            {
                var empresaId = EmpresaLaboralService.GetConcreteEmpresaId(empresa.Id);

                trabajador = TrabajadorFactory.CreateTrabajador(empresaId, GetCondicionesCalculoTrabajador(), GetDefaultClavePercepcionIrpf(), false);
                trabajador.Empresa = RepositoryFactory.GetById<EmpresaLaboral>(empresaId);
                trabajador.TipoDocumento = RepositoryFactory.GetById<TipoDocumentoNif>(1);
                trabajador.Nacionalidad = RepositoryFactory.GetSingleMatching<Pais>(PaisSpecification.GetSpain());

                codigo = GetNextCodigoTrabajador(empresaId);
            }
            else
            {
                trabajador = TrabajadorFactory.CreateTrabajador();
                trabajador.Fichas.Add(TrabajadorFactory.CreateFicha(1));
            }

            // The code is assigned after projection, so the DTO carries the generated code even
            // though the entity was projected without it.
            var result = trabajador.ProjectedAs<TrabajadorDto>(TypeAdapter);
            result.CodigoTrabajador = codigo;
            return result;
        }

        private bool akmo;
        private bool akmp;

        /// <summary>
        /// Read by GetListTrabajadorListDto: when true, a ficha expands into one row per bonus
        /// code.
        /// </summary>
        public bool TrabajadoresConBonificacion
        {
            get { return akmo; }
            set { akmo = value; }
        }

        /// <summary>
        /// Read by GetListTrabajadorListDto: when true, a ficha expands into one row per
        /// department.
        /// </summary>
        public bool TrabajadoresConDepartamento
        {
            get { return akmp; }
            set { akmp = value; }
        }

        /// <summary>
        /// Collects the Ids of every company returned by EmpresaService.
        /// </summary>
        public IList<int> GetEmpresasId()
        {
            return EmpresaService.GetAllEmpresas().Select(x => x.Id).ToList();
        }

        public IList<TrabajadorListDto> GetListTrabajadorListDto(int empresaId)
        {
            List<TrabajadorListDto> list = new List<TrabajadorListDto>();
            List<Trabajador> auxList;
            // Fichas and Empresa are requested as includes because the filter and the loops below
            // navigate them.
            var qA = RepositoryFactory.GetAll<Trabajador>(x => x.Fichas, x => x.Empresa);
            // The filter matches empresaId against the nested x.Empresa.Empresa.Id, not against
            // x.Empresa.Id.
            auxList = qA.Where(x => x.Empresa.Empresa.Id == empresaId).ToList();

            if ((auxList != null) && (auxList.Count() > 0))
            {
                foreach (var t in auxList)
                {
                    foreach (var fic in t.Fichas)
                    {
                        // Set whenever a bonus or department row is added for this ficha. If none
                        // is added, the base row is added instead, so every ficha yields at least
                        // one row.
                        bool existeBonificacion = false;
                        var tListDto = TrabajadorToTrabajadorListDto(t, fic);

                        // With neither flag set, each ficha produces exactly one row.
                        if ((!TrabajadoresConBonificacion) && (!TrabajadoresConDepartamento))
                        {
                            list.Add(tListDto);
                        }
                        else
                        {
                            if (TrabajadoresConBonificacion)
                            {
                                if ((fic.DatosContrato != null) && (fic.DatosContrato.Bonificaciones != null) && (fic.DatosContrato.Bonificaciones.Count > 0))
                                {
                                    // Bonuses without a Bonificacion are dropped, and the rest are
                                    // grouped by code with the newest concession first. For
                                    // example, grants of code A from 2020 and 2023 become the list
                                    // [2023, 2020]. Null concession dates sort last.
                                    var dict = fic.DatosContrato.Bonificaciones.Where(x => x.Bonificacion != null).GroupBy(x => x.Bonificacion.Codigo).ToDictionary(x => x.Key, x => x.OrderByDescending(y => y.FechaConcesion).ToList());

                                    foreach (var item in dict)
                                    {
                                        // Takes the newest grant in force now, meaning it was
                                        // conceded on or before now and has no expiry or has not
                                        // yet expired. If none qualifies, the newest grant overall
                                        // is used. For example, if the 2023 grant expired last
                                        // month and the 2020 grant has no expiry, the 2020 grant
                                        // is chosen.
                                        var bonificacion = item.Value.Where(x => (x.FechaConcesion <= DateTime.Now && (x.FechaVencimiento == null || x.FechaVencimiento >= DateTime.Now))).FirstOrDefault();
                                        if (bonificacion == null)
                                        {
                                            bonificacion = item.Value.FirstOrDefault();
                                        }

                                        var bonificacionTrabajadorDto = new TrabajadorListDto();
                                        // Each expanded row starts as a separate copy of the base
                                        // row, so setting bonus fields does not alter tListDto or
                                        // sibling rows.
                                        bonificacionTrabajadorDto = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(bonificacionTrabajadorDto, tListDto);
                                        
                                        bonificacionTrabajadorDto.Bonificacion = bonificacion.ToString();
                                        bonificacionTrabajadorDto.BonificacionImporte = GetImporteBonificacionFormated(bonificacion);
                                        // Dates are written as dd/MM/yyyy, and a missing date
                                        // becomes an empty string.
                                        bonificacionTrabajadorDto.BonificacionFechaConcesion = bonificacion.FechaConcesion.HasValue ? bonificacion.FechaConcesion.Value.ToString("dd/MM/yyyy") : string.Empty;
										bonificacionTrabajadorDto.BonificacionFechaVencimiento = bonificacion.FechaVencimiento.HasValue ? bonificacion.FechaVencimiento.Value.ToString("dd/MM/yyyy") : string.Empty;
                                        bonificacionTrabajadorDto.BonificacionFechaInicioSuspension = bonificacion.InicioSuspension.HasValue ? bonificacion.InicioSuspension.Value.ToString("dd/MM/yyyy") : string.Empty;
                                        bonificacionTrabajadorDto.BonificacionFechaFinSuspension = bonificacion.FinSuspension.HasValue ? bonificacion.FinSuspension.Value.ToString("dd/MM/yyyy") : string.Empty;
                                        bonificacionTrabajadorDto.TipoBonificacion = bonificacion.Bonificacion.Tipo != null ? Ralrolio.Core.Infraestructure.Utils.StringExtensions.Safe(bonificacion.Bonificacion.Tipo.Descripcion) : string.Empty;

                                        list.Add(bonificacionTrabajadorDto);
                                        existeBonificacion = true;
                                    }
                                }
                            }

                            // Department rows are built from the base row, not from the bonus
                            // rows. With both flags set, a ficha with 2 bonus codes and 3
                            // departments yields 5 rows, and none of them combines a bonus with a
                            // department.
                            if (TrabajadoresConDepartamento)
                            {
                                if (fic.Departamentos != null && fic.Departamentos.Count > 0)
                                {
                                    foreach (var dep in fic.Departamentos)
                                    {
                                        var departamentoTrabajadorDto = new TrabajadorListDto();
                                        departamentoTrabajadorDto = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(departamentoTrabajadorDto, tListDto);
                                        departamentoTrabajadorDto.Departamento = dep.ToString();

                                        list.Add(departamentoTrabajadorDto);
                                        // Setting the flag here as well stops a ficha that has
                                        // departments but no bonuses from also getting the plain
                                        // base row.
                                        existeBonificacion = true;
                                    }
                                }
                            }

                            if (!existeBonificacion)
                            {
                                list.Add(tListDto);
                            }
                        }
                    }
                }
            }

            return list;
        }

        private string GetImporteBonificacionFormated(BonificacionTrabajador bonificacion)
        {
            string result = string.Empty;

            // A PorcentajeImporte with code "P" adds a percent sign. For example, Importe 25 gives
            // "25.00%", while any other code or a null value gives "25.00". The "n2" format uses
            // the current culture's separators.
            if (bonificacion.Bonificacion.PorcentajeImporte != null && bonificacion.Bonificacion.PorcentajeImporte.Codigo == "P")
                result = bonificacion.Importe.ToString("n2") + "%";
            else
                result = bonificacion.Importe.ToString("n2");

            return result;         
        }
    }
}
