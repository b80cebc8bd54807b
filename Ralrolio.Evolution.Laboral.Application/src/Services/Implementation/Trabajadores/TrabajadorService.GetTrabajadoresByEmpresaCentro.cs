/*
 * Builds the worker list for one month (periodo) and one scope of work centres, for the company
 * certificate model that is passed in. First it turns the empresa/centro selection into a list of
 * centre ids and loads the workers who have any record (ficha) in those centres. A switch on the
 * certificate model keeps only the workers with a matching termination or variation in the month.
 * A second switch on the same model picks one record per worker to fill the DTO. The flag
 * existeFicha is shared by both switches and is reset for each worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    #region using Directives

    #endregion

    /// <summary>
    /// Implementación de servicios para Trabajadores
    /// </summary>
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// Lista de trabajadores por empresa y centro
        /// </summary>
        /// <param name="empresa">Dto de Empresa Laboral</param>
        /// <param name="centro">Dto de Centro</param>
        /// <param name="periodo">Periodo</param>
        /// <param name="modeloCertificadoEmpresa">Modelo del Certificado de Empresa</param>
        /// <returns>Listado de trabajadores</returns>
        public IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentro(EmpresaDto empresa, CentroDto centro, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa)
        {
            // Centre ids that define the scope of the query. If they stay empty, no worker can
            // match and the method returns an empty list.
            List<int> idsCentros = new List<int>();

            // The three branches are tried in order. When both empresa and centro are given, only
            // that centro is used, and it is not checked against the empresa. A centro without an
            // empresa matches none of the branches, so the id list stays empty.
            if (empresa != null && centro != null)
                idsCentros.Add(centro.Id);
            else if (empresa != null && centro == null)    // element empresa selected
            {
                // Reads the EmpresaLaboral of the selected empresa, projecting only its main
                // centre id and the ids of its centres. FirstOrDefault takes the first match, or
                // null if the empresa has no labour data.
                var centros = RepositoryFactory
                                    .GetAll<EmpresaLaboral>()
                                    .Where(e => e.Empresa.Id == empresa.Id)
                                    .Select(e => new { MainCentroId = e.MainCentro.Id, Centros = e.Centros.Select(c => c.Id) }).FirstOrDefault();

                if (centros != null)  // los centros de la empresa
                {
                    // The main centre is added on top of the Centros collection. If it is also
                    // listed there, the id appears twice, which does not change the Contains
                    // filter below.
                    idsCentros.Add(centros.MainCentroId);
                    idsCentros.AddRange(centros.Centros);
                }
            }
            else if (empresa == null && centro == null) // All selected
            {
                // With nothing selected, every Centro id in the repository is in scope.
                idsCentros = RepositoryFactory.GetAll<Centro>().Select(c => c.Id).ToList();
            }

            // Month bounds from periodo. They are used only for the EstaActivo check; the
            // certificate filters compare Month and Year directly.
            DateTime fInicioMes = periodo.StartOfMonth();
            DateTime fFinMes = periodo.EndOfMonth();

            var retorno = new List<TrabajadorListDto>();

            // Keeps a worker when at least one of its records has identification data whose
            // CentroTrabajo id is in idsCentros. The query is deferred, so the Count below runs it
            // once and each foreach over trabajadores runs it again.
            IQueryable<Trabajador> trabajadores = RepositoryFactory
                        .GetAll<Trabajador>()
                        .Where(t => t.Fichas.Select(f => f.DatosIdentificacion).Where(d => idsCentros.Contains(d.CentroTrabajo.Id)).Count() > 0);

            if (trabajadores != null && trabajadores.Count() > 0)
            {
                // Stays empty when modeloCertificadoEmpresa has no value, because only the switch
                // inside HasValue fills it. In that case the method returns no workers.
                List<Trabajador> resultadoFinal = new List<Trabajador>();
                // Shared by the filtering switch and the record-selection switch. Each worker loop
                // resets it before use.
                bool existeFicha = false;

                // Cálculo de trabajadores con ficha para el certificado de empresa que se está calculando
                if (modeloCertificadoEmpresa.HasValue)
                {
                    switch (modeloCertificadoEmpresa.Value)
                    {
                        // Both contract models use the same rule: a worker is kept if any record
                        // has a FechaBaja in the same month and year as periodo, with a
                        // CodigoCENDAR set to a value other than CausaProcposequeELMVA.
                        case TipoModeloCertificadoEmpresaEnum.ContratosNoTemporales:
                        case TipoModeloCertificadoEmpresaEnum.ContratosTemporales:
                            resultadoFinal.Clear();
                            foreach (Trabajador t in trabajadores)
                            {
                                existeFicha = false;
                                foreach (Ficha f in t.Fichas)
                                {
                                    // Because && short-circuits, DatosBaja is only read after
                                    // FechaBaja has matched the month. For example, with periodo
                                    // in month 3, a FechaBaja in month 3 of the same year is
                                    // checked further, while month 3 of another year is rejected
                                    // at once.
                                    if (f.DatosContrato.FechaBaja.HasValue
                                        && f.DatosContrato.FechaBaja.Value.Year == periodo.Year
                                        && f.DatosContrato.FechaBaja.Value.Month == periodo.Month
                                        && f.DatosContrato.DatosBaja.CodigoCENDAR != null
                                        && f.DatosContrato.DatosBaja.CodigoCENDAR.Value != Evolution.Laboral.Domain.Entities.Trabajadores.TipoCausaBajaCendarEnum.CausaProcposequeELMVA)
                                    {
                                        existeFicha = true;
                                        // One matching record is enough to keep the worker, so the
                                        // inner loop stops at the first match.
                                        break;
                                    }
                                }

                                if (existeFicha)
                                    resultadoFinal.Add(t);
                            }
                            break;

                        // ITMuto keeps a worker whose record either has a FechaBaja in the periodo
                        // month, or carries a VariacionDiaYHora of type BajaIPALU for that month
                        // and year.
                        case TipoModeloCertificadoEmpresaEnum.ITMuto:
                            resultadoFinal.Clear();
                            foreach (Trabajador t in trabajadores)
                            {
                                existeFicha = false;
                                foreach (Ficha f in t.Fichas)
                                {
                                    if (f.DatosContrato.FechaBaja.HasValue
                                        && f.DatosContrato.FechaBaja.Value.Year == periodo.Year
                                        && f.DatosContrato.FechaBaja.Value.Month == periodo.Month)
                                    {
                                        existeFicha = true;
                                        break;
                                    }
                                    else
                                    {
                                        // OfType keeps only the VariacionDiaYHora entries of the
                                        // record's mixed Variaciones collection.
                                        var variacionPeriodoItList = f.Variaciones.OfType<VariacionDiaYHora>().ToList();

                                        if (variacionPeriodoItList != null)
                                        {
                                            foreach (var variacionIt in variacionPeriodoItList)
                                            {
                                                var variacionPeriodoIT = variacionIt as VariacionDiaYHora;
                                                if (variacionPeriodoIT.Mes == periodo.Month
                                                    && variacionPeriodoIT.Anyo == periodo.Year
                                                    && variacionPeriodoIT.Tipo == TipoDiaYHoraEnum.BajaIPALU)
                                                {
                                                    existeFicha = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // This break leaves the loop over records once either
                                    // condition has matched on the current record.
                                    if (existeFicha)
                                    {
                                        break;
                                    }
                                }
                                if (existeFicha)
                                    resultadoFinal.Add(t);
                            }
                            break;

                        // Keeps a worker with any VariacionPeriodoIT in the periodo month whose
                        // Tipo is the start or the end of a non-work accident
                        // (InicioAccidenteNoLaboral or FinAccidenteNoLaboral).
                        case TipoModeloCertificadoEmpresaEnum.IncidenciaDesdeContingenciaComun:
                            resultadoFinal.Clear();
                            foreach (Trabajador t in trabajadores)
                            {
                                existeFicha = false;
                                foreach (Ficha f in t.Fichas)
                                {
                                    var variacionPeriodoItList = f.Variaciones.OfType<VariacionPeriodoIT>().ToList();

                                    if (variacionPeriodoItList != null)
                                    {
                                        foreach (var variacionIt in variacionPeriodoItList)
                                        {
                                            var variacionPeriodoIT = variacionIt as VariacionPeriodoIT;
                                            if (variacionPeriodoIT.Mes == periodo.Month
                                                && variacionPeriodoIT.Anyo == periodo.Year
                                                && (variacionPeriodoIT.Tipo == TipoSituacionPeriodoEnum.InicioAccidenteNoLaboral || variacionPeriodoIT.Tipo == TipoSituacionPeriodoEnum.FinAccidenteNoLaboral))
                                            {
                                                existeFicha = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Stops scanning the worker's remaining records after the
                                    // first one that matches.
                                    if (existeFicha)
                                    {
                                        break;
                                    }
                                }
                                if (existeFicha)
                                    resultadoFinal.Add(t);
                            }
                            break;

                        // Same scan as the previous case, but matching only VariacionPeriodoIT
                        // entries of type Maternidad in the periodo month.
                        case TipoModeloCertificadoEmpresaEnum.IncidenciaMaternidad:
                            resultadoFinal.Clear();
                            foreach (Trabajador t in trabajadores)
                            {
                                existeFicha = false;
                                foreach (Ficha f in t.Fichas)
                                {
                                    var variacionPeriodoItList = f.Variaciones.OfType<VariacionPeriodoIT>().ToList();

                                    if (variacionPeriodoItList != null)
                                    {
                                        foreach (var variacionIt in variacionPeriodoItList)
                                        {
                                            var variacionPeriodoIT = variacionIt as VariacionPeriodoIT;
                                            if (variacionPeriodoIT.Mes == periodo.Month
                                                && variacionPeriodoIT.Anyo == periodo.Year
                                                && variacionPeriodoIT.Tipo == TipoSituacionPeriodoEnum.Maternidad)
                                            {
                                                existeFicha = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (existeFicha)
                                    {
                                        break;
                                    }
                                }
                                if (existeFicha)
                                    resultadoFinal.Add(t);
                            }
                            break;

                        // Same scan again, matching only Paternidad variations in the periodo
                        // month.
                        case TipoModeloCertificadoEmpresaEnum.IncidenciaPaternidad:
                            resultadoFinal.Clear();
                            foreach (Trabajador t in trabajadores)
                            {
                                existeFicha = false;
                                foreach (Ficha f in t.Fichas)
                                {
                                    var variacionPeriodoItList = f.Variaciones.OfType<VariacionPeriodoIT>().ToList();

                                    if (variacionPeriodoItList != null)
                                    {
                                        foreach (var variacionIt in variacionPeriodoItList)
                                        {
                                            var variacionPeriodoIT = variacionIt as VariacionPeriodoIT;
                                            if (variacionPeriodoIT.Mes == periodo.Month
                                                && variacionPeriodoIT.Anyo == periodo.Year
                                                && variacionPeriodoIT.Tipo == TipoSituacionPeriodoEnum.Paternidad)
                                            {
                                                existeFicha = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (existeFicha)
                                    {
                                        break;
                                    }
                                }
                                if (existeFicha)
                                    resultadoFinal.Add(t);
                            }
                            break;

                        // Uses the Maternidad type, like the maternity case, but also requires
                        // PorcentajeITParcial > 0. A month's Maternidad variation at 0% therefore
                        // does not qualify here.
                        case TipoModeloCertificadoEmpresaEnum.ITMenoresEmbarazadasRiesgoEmbarazo:
                            resultadoFinal.Clear();
                            foreach (Trabajador t in trabajadores)
                            {
                                existeFicha = false;
                                foreach (Ficha f in t.Fichas)
                                {
                                    var variacionPeriodoItList = f.Variaciones.OfType<VariacionPeriodoIT>().ToList();

                                    if (variacionPeriodoItList != null)
                                    {
                                        foreach (var variacionIt in variacionPeriodoItList)
                                        {
                                            var variacionPeriodoIT = variacionIt as VariacionPeriodoIT;
                                            if (variacionPeriodoIT.Mes == periodo.Month
                                                && variacionPeriodoIT.Anyo == periodo.Year
                                                && variacionPeriodoIT.Tipo == TipoSituacionPeriodoEnum.Maternidad
                                                && variacionPeriodoIT.PorcentajeITParcial > 0)
                                            {
                                                existeFicha = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (existeFicha)
                                    {
                                        break;
                                    }
                                }
                                if (existeFicha)
                                    resultadoFinal.Add(t);
                            }
                            break;
                        // Any other certificate model applies no filter and takes every worker in
                        // the selected centres.
                        default:
                            resultadoFinal = trabajadores.ToList();
                            break;
                    }
                }

                if (resultadoFinal != null)
                {
                    // The second switch below reads modeloCertificadoEmpresa.Value. It is only
                    // reached when this list is non-empty, and that requires a value.
                    foreach (Trabajador t in resultadoFinal)
                    {
                        var item = new TrabajadorListDto();
                        // The record that supplies contract, centre and IT data for the row. Which
                        // one is chosen depends on the certificate model.
                        Ficha ficha = null;

                        // Ahora debemos buscar la ultima ficha disponible. La funcion de busqueda de ficha activa por rango de fechas
                        // del trabajador, devuelve solo la ficha activa segun contrato, pero esto es incorrecto para cálculo de algunos 
                        // certificados de empresa, por lo tanto, para cálculos especiales, calculamos la ultima ficha del trabajador

                        switch (modeloCertificadoEmpresa.Value)
                        {
                            case TipoModeloCertificadoEmpresaEnum.ContratosNoTemporales:
                            case TipoModeloCertificadoEmpresaEnum.ContratosTemporales:
                                // Uses the same predicate as the contract filter and takes the
                                // last matching record in the Fichas order. Every worker that
                                // passed that filter has at least one such record.
                                ficha = t.Fichas.Where(x => x.DatosContrato.FechaBaja.HasValue
                                    && x.DatosContrato.FechaBaja.Value.Year == periodo.Year
                                    && x.DatosContrato.FechaBaja.Value.Month == periodo.Month
                                    && x.DatosContrato.DatosBaja.CodigoCENDAR != null
                                    && x.DatosContrato.DatosBaja.CodigoCENDAR.Value != Evolution.Laboral.Domain.Entities.Trabajadores.TipoCausaBajaCendarEnum.CausaProcposequeELMVA)
                                    .LastOrDefault();
                                break;
                            case TipoModeloCertificadoEmpresaEnum.ITMuto:
                                // First choice for ITMuto: the last record with a FechaBaja in the
                                // periodo month. The loop below may replace it.
                                ficha = t.Fichas.Where(x => x.DatosContrato.FechaBaja.HasValue
                                    && x.DatosContrato.FechaBaja.Value.Year == periodo.Year
                                    && x.DatosContrato.FechaBaja.Value.Month == periodo.Month)
                                    .LastOrDefault();

                                existeFicha = false;
                                // Scans records in order, and the first record with a BajaIPALU
                                // variation in the month overrides the record chosen above. An
                                // IPALU variation therefore takes precedence over a termination in
                                // the month.
                                foreach (Ficha f in t.Fichas)
                                {
                                    var variacionesDiaYHora = f.Variaciones.OfType<VariacionDiaYHora>().ToList();

                                    if (variacionesDiaYHora != null)
                                    {
                                        foreach (var variacionIt in variacionesDiaYHora)
                                        {
                                            var variacionPeriodoIT = variacionIt as VariacionDiaYHora;
                                            if (variacionPeriodoIT.Mes == periodo.Month
                                                && variacionPeriodoIT.Anyo == periodo.Year
                                                && variacionPeriodoIT.Tipo == TipoDiaYHoraEnum.BajaIPALU)
                                            {
                                                // Stores the record that owns the matching
                                                // variation, not the variation itself.
                                                ficha = f;
                                                existeFicha = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (existeFicha)
                                    {
                                        break;
                                    }
                                }

                                // The search breaks at the first record with an IPALU variation,
                                // so this fallback runs only when neither a termination in the
                                // month nor an IPALU variation was found.
                                if (ficha == null)  // utima ficha por defecto
                                    ficha = t.Fichas.Where(x => x.DatosContrato.FechaBaja.HasValue
                                        && x.DatosContrato.FechaBaja.Value.Year == periodo.Year
                                        && x.DatosContrato.FechaBaja.Value.Month == periodo.Month).LastOrDefault();

                                break;

                            // Any other model, including the maternity, paternity and accident
                            // models, uses t.UltimaFicha(). That record may differ from the one
                            // whose variation let the worker pass the filter.
                            default:
                                ficha = t.UltimaFicha();
                                break;
                        }

                        // Personal data comes from the worker. Contract, centre, tax and address
                        // data come from the chosen record.
                        item.Id = t.Id;
                        item.CodigoTrabajador = t.CodigoTrabajador;
                        // The centre id reported is the one on the chosen record, which can differ
                        // from the centres used to select the worker.
                        item.IdCentroTrabajo = ficha.DatosIdentificacion.CentroTrabajo.Id;
                        item.Nombre = t.Nombre;
                        item.Apellido = t.Apellido;
                        item.SegundoApellido = t.SegundoApellido;
                        item.NifCif = t.NifCif;
                        item.NAF = t.NAF;
                        item.FechaAlta = ficha.DatosContrato.FechaAlta;
                        item.FechaBaja = ficha.DatosContrato.FechaBaja;
                        item.FechaAntiguedad = ficha.DatosContrato.FechaAntiguedad;
                        // Contrato and CentroTrabajo are turned into text through their own
                        // ToString.
                        item.Contrato = ficha.DatosContrato.Contrato.ToString();
                        item.CentroTrabajo = ficha.DatosIdentificacion.CentroTrabajo.ToString();
                        // The tariff is resolved by GetTarifa from the record's Social Security
                        // regime together with its contract tariff.
                        item.Tarifa = GetTarifa(ficha.DatosContrato.DatosContratoAfiliacion.RegimenSS, ficha.DatosContrato.Tarifa);
                        // Optional values become string.Empty when missing, except Email, which
                        // stays null when there is no Domicilio.
                        item.CategoriaConvenio = ficha.DatosIdentificacion.CategoriaConvenio != null ? ficha.DatosIdentificacion.CategoriaConvenio.ToString() : string.Empty;
                        item.PuestoTrabajo = ficha.DatosIdentificacion.PuestoTrabajo;
                        item.ClavePercepcionIrpf = ficha.DatosIrpf.ClavePercepcionIrpf != null ? ficha.DatosIrpf.ClavePercepcionIrpf.ToString() : string.Empty;
                        item.FechaNacimiento = t.FechaNacimiento;
                        item.Matricula = ficha.DatosIdentificacion.NumeroMatricula;
                        item.CodigoOcupacion = ficha.DatosIdentificacion.CodigoOcupacionProfesional;
                        item.Email = ficha.DatosIdentificacion.Domicilio == null ?
                            null : ficha.DatosIdentificacion.Domicilio.Email;
                        // Poblacion is empty if either the Domicilio or its Poblacion is missing,
                        // so no null reference is followed.
                        item.Poblacion = ficha.DatosIdentificacion.Domicilio == null || ficha.DatosIdentificacion.Domicilio.Poblacion == null ?
                            string.Empty : ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre;
                        // Formatted as code, dash, value. For example, Codigo 12 gives "12 - "
                        // followed by the enum value. When no CENDAR code is set, it is an empty
                        // string.
                        item.CausaBajaCendar = ficha.DatosContrato.DatosBaja.CodigoCENDAR == null ?
                                        string.Empty : ficha.DatosContrato.DatosBaja.CodigoCENDAR.Codigo + " - " + ficha.DatosContrato.DatosBaja.CodigoCENDAR.Value;
                        // Same "Codigo - Value" format for the certificate termination code, or
                        // empty when none is set.
                        item.CausaBajaCertificadoEmpresa = ficha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa == null ?
                                        string.Empty : ficha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa.Codigo + " - " + ficha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa.Value;
                        // The contribution account code is read from the centre's Social Security
                        // configuration for the General account type, with both flags passed as
                        // false.
                        item.CCCEmpresa = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial
                            .GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false);
                        item.CIFEmpresa = t.Empresa.Empresa.NifCif;
                        // When the company's NifCif passes ValidateCIF, NombreEmpresa is used as
                        // the display name; otherwise NombreCompleto is used.
                        item.NombreEmpresa = NifCifValidationFunctions.ValidateCIF(t.Empresa.Empresa.NifCif) ? t.Empresa.Empresa.NombreEmpresa : t.Empresa.Empresa.NombreCompleto;
                        item.CodigoEmpresa = t.Empresa.Empresa.Codigo;
                        item.NumeroFicha = ficha.Numero;
                        item.IdFicha = ficha.Id;
                        // Lists the ids of all of the worker's records, not just the chosen one.
                        item.IdsFichaReferidas = t.Fichas.Select(x => x.Id).ToList();
                        // Active means t.FichaActiva found a record for the month bounds computed
                        // at the start, with false as its third argument.
                        item.EstaActivo = t.FichaActiva(fInicioMes, fFinMes, false) != null;

                        // Only the IT period variations of the chosen record feed the fields
                        // below.
                        var variacionPeriodoItList = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList();

                        if (variacionPeriodoItList != null)
                        {
                            // Takes the first IT variation of the periodo month, whatever its
                            // Tipo. With several in the same month, only the first is reported.
                            var variacionPeriodoIT = variacionPeriodoItList.Where(v => v.Mes == periodo.Month && v.Anyo == periodo.Year).FirstOrDefault();

                            if (variacionPeriodoIT != null)
                            {
                                // The working-day percentage is the remainder of the partial IT
                                // percentage. For example, PorcentajeITParcial 40 gives
                                // PorcentajeJornadaTrabajo 60. At 0 or below, the field keeps its
                                // default.
                                if (variacionPeriodoIT.PorcentajeITParcial > 0)
                                    item.PorcentajeJornadaTrabajo = (100M - variacionPeriodoIT.PorcentajeITParcial);

                                // The variation's FechaBaja is always copied. FechaAlta is copied
                                // only when the variation has one.
                                item.FechaBajaIncidenciaMaternidadPaternidad = variacionPeriodoIT.FechaBaja;

                                if (variacionPeriodoIT.FechaAlta != null)
                                    item.FechaAltaIncidenciaMaternidadPaternidad = variacionPeriodoIT.FechaAlta;
                            }
                        }

                        // One row per worker kept by the filter, in the order the filter produced
                        // them.
                        retorno.Add(item);
                    }
                }
            }

            // Empty when the scope has no centres, no worker matches, or no certificate model was
            // given.
            return retorno;
        }
    }
}
