/*
 * Loads the payroll settlements and arrears for an authorised sender within a period and
 * settlement type, and drops any that belong to a company the current user cannot access. It also
 * builds the worker and company lists shown for a bases file, counts the workers in each tramo
 * state, and stores a record of a sent file. Both loading methods first turn the filter value into
 * one or two settlement types through GetTiposLiquidacionBases and then query the repository
 * through a NominaSpecification. The company list and the worker list are grown together by
 * AddTrabajadoryEmpresa, and the sent-file record is built from a FicheroBases and the worker
 * list.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Linq.Expressions;

    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
    using Ralrolio.Evolution.Laboral.Domain;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities;
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
    using Ralrolio.Evolution.Laboral.Domain.Specifications;

    using TipoLiquidacionFiltroEnum = Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.TipoLiquidacionFiltroEnum;

    #endregion

    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService
    {
        #region Métodos

        /// <summary>
        /// Returns the result through the out parameter. The company Ids of the matched settlements
        /// are collected into a list, that list is sent to the authorization manager, and any
        /// settlement whose company comes back as not accessible is excluded.
        /// </summary>
        private void ObtenerLiquidaciones(
            int autorizadoSistemaRedId,
            DateTime fechaInicio,
            DateTime fechaFin,
            TipoLiquidacionFiltroEnum liquidacion,
            RegimenEnum? regimen,
            out IQueryable<Liquidacion> liquidaciones)
        {
            // Obtenemos los cálculos de nómina
            TipoLiquidacionEnum liquidacion1;
            TipoLiquidacionEnum? liquidacion2;
            // liquidacion2 is nullable, so the specification receives either one settlement type
            // or two, depending on the filter value.
            GetTiposLiquidacionBases(liquidacion, out liquidacion1, out liquidacion2);

            var liquidacionesAux = this.repositoryFactory.GetAllMatching<Liquidacion>(
                NominaSpecification.GetLiquidacionesInPeriodoByTrabajador(
                    autorizadoSistemaRedId,
                    fechaInicio,
                    fechaFin,
                    liquidacion1,
                    liquidacion2,
                    regimen));

            // Filtramos en memoria por las empresas a las que no tiene acceso ni coordinación el trabajador actual
            var empresasWithoutAccess =
                this.AuthorizationManager.EmpresasWithoutAccess(
                    liquidacionesAux.Select(x => x.Empresa.Id).ToList());
            // If EmpresasWithoutAccess returns an empty list, every matched settlement is kept.
            liquidaciones =
                liquidacionesAux.Where(
                    x => !empresasWithoutAccess.Any(y => y == x.Empresa.Id));
        }

        /// <summary>
        /// Works like ObtenerLiquidaciones, but for Atraso entities through the arrears
        /// specification, and filters them by company access in the same way.
        /// </summary>
        private void ObtenerAtrasos(
            int autorizadoSistemaRedId,
            DateTime fechaInicio,
            DateTime fechaFin,
            TipoLiquidacionFiltroEnum liquidacion,
            RegimenEnum? regimen,
            out IQueryable<Atraso> atrasos)
        {
            // Obtenemos los cálculos de nómina
            TipoLiquidacionEnum liquidacion1;
            TipoLiquidacionEnum? liquidacion2;
            this.GetTiposLiquidacionBases(liquidacion, out liquidacion1, out liquidacion2);

            var atrasosAux = this.repositoryFactory.GetAllMatching<Atraso>(
                NominaSpecification.GetAtrasosInPeriodoByTrabajador(
                    autorizadoSistemaRedId,
                    fechaInicio,
                    fechaFin,
                    liquidacion1,
                    liquidacion2,
                    regimen));

            // Filtramos en memoria por las empresas a las que no tiene acceso ni coordinación el trabajador actual
            var empresasWithoutAccess =
                this.AuthorizationManager.EmpresasWithoutAccess(
                    atrasosAux.Select(x => x.Empresa.Id).ToList());
            // Arrears whose Empresa.Id appears in the list of companies without access are left
            // out of the out parameter.
            atrasos =
                atrasosAux.Where(
                    x => !empresasWithoutAccess.Any(y => y == x.Empresa.Id));
        }

        /// <summary>
        /// Every EstadoTramo value is put in the dictionary first, so callers can read any state
        /// even when no worker has it. A null collection gives all zeros. For example, two workers
        /// in one state and one with no state give 2 for that state and 0 for every other state.
        /// </summary>
        public Dictionary<EstadoTramo, int> ObtenerContador(ObservableCollection<TrabajadorBasesDto> trabajadores)
        {
            // Inicializamos un dictionario con el contador a 0.
            Dictionary<EstadoTramo, int> contador =
                Enum.GetValues(typeof(EstadoTramo)).Cast<EstadoTramo>().ToDictionary(t => t, t => 0);

            // Acumulamos los trabajadores de cada estado.
            if (trabajadores != null)
            {
                foreach (TrabajadorBasesDto t in trabajadores)
                {
                    // Workers without a state are not counted at all.
                    if (t.Estado.HasValue)
                    {
                        var estado = t.Estado.Value;
                        // The key always exists here because the dictionary was filled with every
                        // enum value.
                        contador[estado] = contador[estado] + 1;
                    }
                }
            }

            return contador;
        }

        /// <summary>
        /// The collections are changed in place. The company is added before anything about the
        /// worker is checked, so a company can end up in the list with NumTrabajadores at 0 when
        /// the worker is not added or anyadirTrabajador is false.
        /// </summary>
        private void AddTrabajadoryEmpresa(
            Trabajador trabajador, 
            EstadoTramo? estado, 
            ref ObservableCollection<TrabajadorBasesDto> trabajadores,
            ref ObservableCollection<EmpresaBasesDto> empresas, 
            bool anyadirTrabajador,
            DateTime fechaInicio,
            DateTime fechaFin)
        {
            // Companies are told apart by Id, so each company appears only once however many of
            // its workers are processed.
            if (!empresas.Select(x => x.Id).Contains(trabajador.EmpresaId))
            {
                // añadimos la empresa a la colección.
                var empresa = new EmpresaBasesDto
                {
                    Id = trabajador.EmpresaId,
                    CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                    NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                    CodigoCuentaCotizacion = trabajador.Empresa.MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(
                        TipoCuentaCotizacionEnum.A,
                        false,
                        false)
                };
                empresas.Add(empresa);
            }

            // The worker is added only if the flag is set and no worker with the same Id is
            // already in the list.
            if (!trabajadores.Select(x => x.Id).Contains(trabajador.Id) && anyadirTrabajador)
            {
                // añadimos el trabajador a la colección.
                var trabajadorAux = new TrabajadorBasesDto
                                        {
                                            Id = trabajador.Id,
                                            CodigoTrabajador = trabajador.CodigoTrabajador,
                                            NombreTrabajador = trabajador.NombreCompleto,
                                            IdEmpresa = trabajador.EmpresaId,
                                            CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                                            Naf = trabajador.NAF,
                                            Estado = estado
                                        };

                // A worker with null or empty Fichas is left out, and the company's worker count
                // is not increased.
                if (trabajador.Fichas != null && trabajador.Fichas.Count > 0)
                {
                    trabajadores.Add(trabajadorAux);

                    // Actualizamos el número de trabajadores seleccionados de la empresa.
                    var empresaAux = empresas.Where(x => x.Id == trabajador.EmpresaId).First();
                    empresaAux.NumTrabajadores += 1;
                }
            }
        }

        /// <summary>
        /// Nothing is saved when the file has no tramos. Otherwise one sent-file record is built,
        /// with one child entry for each worker in the list that has a tramo in the file.
        /// </summary>
        private void GenerarHistoricoFichero(FicheroBases fichero, IList<TrabajadorBasesDto> trabajadores)
        {
            /*Si es un envio deberemos recorrer guardar un registro con las características del envío (qué tramos, qué xml...)
            * de cara a poder auditar , saber total de autoliquidaciones por empresas y cotizaciones...
            */

            if (fichero.Tramos.Count > 0)
            {
                var ficheroEnviado = FicheroBasesEnviadoFactory.CreateFicheroBasesEnviado();
                ficheroEnviado.NumReferencia = fichero.ReferenciaExterna;
                ficheroEnviado.NombreFichero = fichero.FileName;
                ficheroEnviado.Path = fichero.FullFileName;
                ficheroEnviado.IdAutorizadoSistemaRed = fichero.Autorizado.Id;
                ficheroEnviado.ClaveAutorizadoSistemaRed = fichero.Autorizado.ClaveAutorizacion;
                // Pads the key with leading zeros to at least eight characters, so "1234" becomes
                // "00001234". Longer keys are left as they are.
                while (ficheroEnviado.ClaveAutorizadoSistemaRed.Length < 8)
                    ficheroEnviado.ClaveAutorizadoSistemaRed = "0" + ficheroEnviado.ClaveAutorizadoSistemaRed;
                // The send date is the local time at the moment of saving, not a date taken from
                // the file.
                ficheroEnviado.FechaEnvio = DateTime.Now;
                ficheroEnviado.PeriodoInicio = fichero.PeriodoDesde;
                ficheroEnviado.PeriodoFin = fichero.PeriodoHasta;
                ficheroEnviado.TrabajadoresEnviados = new List<FicheroBasesTrabajadorEnviado>();

                foreach (TrabajadorBasesDto trabajador in trabajadores)
                {
                    // Only the first tramo found for a worker is recorded. Workers with no tramo
                    // in the file are skipped.
                    var tramoTrabajador = fichero.Tramos.Where(t => t.Trabajador.Id == trabajador.Id).
                                                 FirstOrDefault();

                    if (tramoTrabajador != null)
                    {
                        // The company name stored comes from the tramo's salary company, not from
                        // the worker DTO.
                        var razonSocialEmpresa = tramoTrabajador.Sueldo.Empresa.GetRazonSocialPersonaJuridica();

                        var trabajadorEnviado = FicheroBasesTrabajadorEnviadoFactory.CreateFicheroBasesTrabajadorEnviado();
                        trabajadorEnviado.IdTrabajador = trabajador.Id;
                        trabajadorEnviado.CodigoTrabajador = trabajador.CodigoTrabajador;
                        trabajadorEnviado.NombreTrabajador = trabajador.NombreTrabajador;
                        trabajadorEnviado.IdEmpresa = trabajador.IdEmpresa;
                        trabajadorEnviado.CodigoEmpresa = trabajador.CodigoEmpresa;
                        trabajadorEnviado.NombreEmpresa = razonSocialEmpresa;
                        trabajadorEnviado.IdTramoAsociado = tramoTrabajador.Id;
                        // The recorded period is the start date of the worker's tramo.
                        trabajadorEnviado.Periodo = tramoTrabajador.FechaInicio;
                        trabajadorEnviado.TipoLiquidacion = tramoTrabajador.TipoLiquidacion;
                        ficheroEnviado.TrabajadoresEnviados.Add(trabajadorEnviado);
                    }
                }

                // The header and its list of workers are saved in one call, after the loop has
                // finished.
                this.repositoryFactory.SaveOrUpdate(ficheroEnviado);
            }
        }

        #endregion
    }
}
