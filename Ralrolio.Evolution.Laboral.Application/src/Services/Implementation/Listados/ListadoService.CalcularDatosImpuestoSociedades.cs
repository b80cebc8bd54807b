/*
 * Walks the payslip list in order, treats each one as a Sueldo, and produces two outputs: one row
 * per Ficha and six group totals. For each payslip it finds the neighbouring fichas by contract
 * start date. On a ficha's first payslip it builds a new row and hands the group counting to
 * AnyadirNominaTotalesListadoSociedades. On later payslips it refreshes the stored row and adds
 * that payslip's share of a full-time year straight into the group's PlantillaMedia figures. The
 * fichas and sueldosTrabajadores dictionaries are shared with the helper across all payslips, so
 * list order affects the results. Once the loop ends, the company totals are filled from the male
 * and female groups.
 */
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados.IListadoService, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped	
    {
        /// <summary>
        /// Builds one row per Ficha (keyed by Ficha.Id) and six group totals keyed "FijoH",
        /// "NoFijoH", "FijoM", "NoFijoM", "FijoT" and "NoFijoT". Every Nomina is cast to Sueldo, so
        /// any other Nomina subtype in the list throws InvalidCastException.
        /// </summary>
        private void CalcularDatosImpuestoSociedades(System.DateTime PeriodoDesde, System.DateTime PeriodoHasta, System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto> TrabajadoresSelected, Ralrolio.Evolution.Laboral.Application.Dto.Listados.TipoListadoDeSociedadesEnum TipoListado, System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina> nominas, out System.Collections.Generic.Dictionary<int, Ralrolio.Evolution.Laboral.Application.Dto.Listados.DatosTrabajadorSociedadDto> diccionarioTrabajadores, out System.Collections.Generic.Dictionary<string, Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto> diccionarioFijos)
        {
            // Both out dictionaries are assigned before the loop, so callers always get them, even
            // when no payslip is processed.
            diccionarioTrabajadores = new System.Collections.Generic.Dictionary<int, Ralrolio.Evolution.Laboral.Application.Dto.Listados.DatosTrabajadorSociedadDto>();
            // The group dictionary receives exactly six entries during setup, and this method adds
            // no other keys afterwards. Any other key used by the indexer later would throw
            // KeyNotFoundException.
            diccionarioFijos = new System.Collections.Generic.Dictionary<string, Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto>();
            // Each group object gets only its two labels here. Its numeric fields are raised later
            // by the helper, by the later-payslip branch and by the final sums.
            Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto fijoNoFijoFijoH = new Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto();
            // TipoFijo also serves as the key prefix. "Fijo" plus "H" gives "FijoH", which is the
            // key the loop reads when it updates a permanent male row.
            fijoNoFijoFijoH.TipoFijo = "Fijo";
            // TipoTotal is a label only. Nothing in this method reads it back or branches on it.
            fijoNoFijoFijoH.TipoTotal = "Sexo : Hombre";
            // This is the second male group. It receives every row whose TipoContrato is not
            // exactly "Fijo".
            Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto fijoNoFijoNoFijoH = new Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto();
            // "NoFijo" plus "H" gives "NoFijoH", the key used by the non-permanent male branch and
            // by the NoFijoT sum.
            fijoNoFijoNoFijoH.TipoFijo = "NoFijo";
            // Both male groups carry the same label, so only TipoFijo tells them apart.
            fijoNoFijoNoFijoH.TipoTotal = "Sexo : Hombre";
            // The key is TipoFijo plus a sex or total suffix. It must match the literal keys used
            // below ("FijoH", "NoFijoM", ...), or the indexer lookups throw KeyNotFoundException.
            diccionarioFijos.Add(fijoNoFijoFijoH.TipoFijo + "H", fijoNoFijoFijoH);
            // Dictionary.Add throws ArgumentException on a duplicate key. The six prefix and
            // suffix pairs built here are all distinct, so setup cannot collide.
            diccionarioFijos.Add(fijoNoFijoNoFijoH.TipoFijo + "H", fijoNoFijoNoFijoH);
            // The female groups mirror the male ones. A row lands here only when its Sexo resolves
            // to "M".
            Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto fijoNoFijoFijoM = new Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto();
            // The prefix gives "FijoM", the key read by the permanent female branch and by the
            // FijoT sum.
            fijoNoFijoFijoM.TipoFijo = "Fijo";
            // Both female groups share this label.
            fijoNoFijoFijoM.TipoTotal = "Sexo : Mujer";
            // Non-permanent female group, for contracts that are not Indefinido or have no type.
            Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto fijoNoFijoNoFijoM = new Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto();
            // The prefix gives "NoFijoM", used in the female non-permanent branch and in the
            // NoFijoT sum.
            fijoNoFijoNoFijoM.TipoFijo = "NoFijo";
            fijoNoFijoNoFijoM.TipoTotal = "Sexo : Mujer";
            // "FijoM" and "NoFijoM" must stay in step with the string literals in the loop and in
            // the totals after it.
            diccionarioFijos.Add(fijoNoFijoFijoM.TipoFijo + "M", fijoNoFijoFijoM);
            // After this line the four groups that the loop can reach are all present.
            diccionarioFijos.Add(fijoNoFijoNoFijoM.TipoFijo + "M", fijoNoFijoNoFijoM);
            // The "T" entries collect nothing inside the loop. They are filled only by the sums
            // after it.
            Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto fijoNoFijoFijoT = new Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto();
            // "Fijo" plus "T" gives "FijoT", written only by the sums at the end of the method.
            fijoNoFijoFijoT.TipoFijo = "Fijo";
            // The company-wide label separates these totals from the per-sex groups.
            fijoNoFijoFijoT.TipoTotal = "Total : Empresa";
            Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto fijoNoFijoNoFijoT = new Ralrolio.Evolution.Laboral.Application.Dto.Listados.FijoNoFijoDto();
            // "NoFijo" plus "T" gives "NoFijoT", the non-permanent company total.
            fijoNoFijoNoFijoT.TipoFijo = "NoFijo";
            fijoNoFijoNoFijoT.TipoTotal = "Total : Empresa";
            // The totals are inserted now so that the returned dictionary always holds all six
            // keys, even when nominas is empty or every payslip is skipped.
            diccionarioFijos.Add(fijoNoFijoFijoT.TipoFijo + "T", fijoNoFijoFijoT);
            // After this call the group dictionary is complete, and the loop only updates values
            // in it.
            diccionarioFijos.Add(fijoNoFijoNoFijoT.TipoFijo + "T", fijoNoFijoNoFijoT);
            // Used as a set of original Ficha ids; the values are never read here. It is shared
            // with AnyadirNominaTotalesListadoSociedades across all payslips.
            System.Collections.Generic.Dictionary<int, string> fichas = new System.Collections.Generic.Dictionary<int, string>();
            // This dictionary is passed to the helper together with fichas. This method neither
            // reads nor writes it, so whatever it holds afterwards comes from
            // AnyadirNominaTotalesListadoSociedades.
            System.Collections.Generic.Dictionary<int, string> sueldosTrabajadores = new System.Collections.Generic.Dictionary<int, string>();
            // Rebuilt for every payslip from the worker's fichas that have a contract with
            // FechaAlta, sorted oldest first.
            System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha> datosTrabajador;
            // Position of the payslip's ficha in datosTrabajador. It is -1 when that ficha has no
            // contract start date or is missing from the worker's list.
            int indice;
            // The ficha that started right after the payslip's ficha, or null for the newest one.
            Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha fichaPosterior;
            // The ficha that started right before the payslip's ficha, or null for the oldest one.
            Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha fichaAnterior;
            // Set for every payslip. It picks the FechaBaja rule on the first payslip and is also
            // passed to the helper.
            bool estaTrabajando;
            // Holds the row being built on a ficha's first payslip. Later payslips edit the stored
            // row through the dictionary instead.
            Ralrolio.Evolution.Laboral.Application.Dto.Listados.DatosTrabajadorSociedadDto datosTrabajadorSociedad;
            // Calculation type of the payslip's ficha. Only the Mensual value changes the year
            // length used below.
            Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.TipoCalculoNominaEnum tipoCalculo;
            // Divisor for ValorIS and the PlantillaMedia shares: either 360 or the day count of
            // PeriodoDesde's year.
            decimal diasTotalesAnho;
            // Ficha returned by GetFichaOriginalTrasVencimientos for the payslip. Its Id goes into
            // the fichas set after the helper call.
            Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha fichaOriginal;
            // Key of the group the helper updates. It is set only in the first-payslip branch.
            string grupoClave;
            // Payslips are processed in list order. The first payslip of a Ficha creates its row,
            // and every later one updates it.
            foreach (Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina nomina in nominas)
            {
                // This test does not depend on the current payslip. If no worker has
                // SelectorListado set, every payslip is skipped and only the six zeroed groups are
                // returned.
                if (TrabajadoresSelected.Where((Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto a) => (a.IsSelected == true)).ToList().Count > 0)
                {
                    // Only fichas with a contract and a FechaAlta are kept, ordered by FechaAlta.
                    // Neighbouring fichas are located in this ordered list.
                    datosTrabajador = (System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha>)((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.Fichas.Where((Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha x) => ((x.DatosContrato != null) && x.DatosContrato.FechaAlta.HasValue)).OrderBy((Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Ficha x) => x.DatosContrato.FechaAlta.GetValueOrDefault()).ToList();
                    // If the payslip's Ficha is not in the filtered list, IndexOf gives -1.
                    // fichaPosterior then becomes the first ficha, if there is one, and
                    // fichaAnterior stays null.
                    indice = datosTrabajador.IndexOf(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha);
                    // Reset for every payslip, so a successor found for a previous payslip cannot
                    // carry over into this one.
                    fichaPosterior = null;
                    // Bounds check: the last ficha in the list has no successor.
                    if (Enumerable.Count(datosTrabajador) > (indice + 1))
                    {
                        // The successor ficha feeds the second FechaBaja rule and is handed to the
                        // helper, which can use it for period counts.
                        fichaPosterior = datosTrabajador[indice + 1];
                    }
                    // Reset for every payslip, for the same reason as fichaPosterior.
                    fichaAnterior = null;
                    // Both indice 0 (oldest ficha) and -1 (not found) leave fichaAnterior null.
                    // Only a ficha with an earlier sibling gets a predecessor.
                    if (indice > 0)
                        fichaAnterior = datosTrabajador[indice - 1];
                    // True only when the payslip's Ficha is the worker's latest one. This flag
                    // selects which FechaBaja rule applies.
                    estaTrabajando = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.UltimaFicha()).Id == ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id;
                    // Several payslips of the same Ficha merge into one row. Two fichas of the
                    // same worker give two separate rows.
                    if (!diccionarioTrabajadores.ContainsKey(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id))
                    {
                        datosTrabajadorSociedad = new Ralrolio.Evolution.Laboral.Application.Dto.Listados.DatosTrabajadorSociedadDto();
                        // The worker code passes through Safe before it is stored. A null
                        // Trabajador gives an empty code.
                        datosTrabajadorSociedad.CodigoTrabajador = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador != null ? Ralrolio.Core.Infraestructure.Utils.StringExtensions.Safe(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.CodigoTrabajador) : string.Empty;
                        // The full name is cut to 28 characters before the code and ficha number
                        // are prepended.
                        datosTrabajadorSociedad.ApellidosNombre = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador != null ? Ralrolio.Core.Infraestructure.Utils.StringExtensions.Safe(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.CodigoTrabajador) + "-" + ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Numero + "-" + Ralrolio.Core.Infraestructure.Utils.StringExtensions.SubstringSafe(((Ralrolio.Evolution.Domain.Entities.Empresas.Persona)((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador).NombreCompleto, 0, 28) : string.Empty;
                        // The whole label is then capped at 35 characters. For example, a
                        // 10-character code, a 2-digit ficha number, two dashes and 28 name
                        // characters make 42 characters, which are cut to 35.
                        datosTrabajadorSociedad.ApellidosNombre = Ralrolio.Core.Infraestructure.Utils.StringExtensions.SubstringSafe(datosTrabajadorSociedad.ApellidosNombre, 0, 35);
                        // NifNie is read from the Sueldo itself rather than from the Trabajador
                        // record.
                        datosTrabajadorSociedad.NifTrabajador = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).NifNie;
                        // Null when the ficha or its contract is missing. Otherwise the contract's
                        // FechaAlta, which may itself be null.
                        datosTrabajadorSociedad.FechaAlta = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null) ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.FechaAlta : default(System.Nullable<System.DateTime>);
                        // For the current ficha, the contract's FechaBaja is copied as stored,
                        // null included.
                        if (estaTrabajando && nomina != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null)
                        {
                            // For the latest ficha, the contract's end date is reported even when
                            // the ficha is marked DuplicadoPorError, unlike in the last branch.
                            datosTrabajadorSociedad.FechaBaja = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.FechaBaja ?? (System.Nullable<System.DateTime>)null;
                        }
                        else if (fichaPosterior != null && fichaPosterior.RazonDuplicacion != null && fichaPosterior.RazonDuplicacion.Value == Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.RazonDuplicacionEnum.DuplicadoPorError)
                        {
                            datosTrabajadorSociedad.FechaBaja = (fichaPosterior != null && fichaPosterior.DatosContrato != null && fichaPosterior.DatosContrato.FechaBaja != null && (fichaPosterior.RazonDuplicacion == null || fichaPosterior.RazonDuplicacion.Value != Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.RazonDuplicacionEnum.DuplicadoPorError)) 
                                ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.FechaBaja
                                : (System.Nullable<System.DateTime>)null;
                        }
                        else
                        {
                            // A ficha marked DuplicadoPorError reports no FechaBaja.
                            datosTrabajadorSociedad.FechaBaja = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.FechaBaja != null && (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.RazonDuplicacion == null || ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.RazonDuplicacion.Value != Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.RazonDuplicacionEnum.DuplicadoPorError)) 
                                ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.FechaBaja 
                                : (System.Nullable<System.DateTime>)null;
                        }
                        // Any sex other than an explicit Mujer, including a missing value, is
                        // counted as "H".
                        datosTrabajadorSociedad.Sexo = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosIdentificacion != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosIdentificacion.Sexo != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosIdentificacion.Sexo.Value == Ralrolio.Evolution.Domain.Entities.Maestros.TipoSexo.Mujer) ? "M"
                                          : "H";
                        // "S" when the disability percentage, after Redondear, is 33 or more. A
                        // missing DatosContratoAfiliacion gives "N".
                        datosTrabajadorSociedad.Discapacidad = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.DatosContratoAfiliacion != null && (Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Redondear(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador) >= 33)) ? "S" : "N";
                        // Empty when there is no worker or no birth date. The comparison uses the
                        // current clock, not the report period.
                        datosTrabajadorSociedad.EsMenorEdad = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.FechaNacimiento != null) ? ((((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.FechaNacimiento.Value.AddYears(18)) > System.DateTime.Now ? "S" : "N") : string.Empty;
                        // The contract code is written only when the contract has a non-empty
                        // Descripcion. Otherwise this field is empty.
                        datosTrabajadorSociedad.Contrato = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null &&
                          ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato != null && !string.IsNullOrEmpty(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato.Descripcion)) 
                                ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato.Codigo.ToString() : string.Empty;
                        // The resulting string, "Fijo" or "No Fijo", picks the group below. Only
                        // the exact text "Fijo" goes to the Fijo groups.
                        datosTrabajadorSociedad.TipoContrato =
                            (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null &&
                             ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato.Tipo != null &&
                             ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato.Tipo.Value == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.TipoContratoEnum.Indefinido)
                             ? "Fijo"
                             : "No Fijo";    
                        // Both listing types named here take DiasCotizados. Every other type takes
                        // DiasCotizadosAlta.
                        if (TipoListado == TipoListadoDeSociedadesEnum.ListadoSociedades || TipoListado == TipoListadoDeSociedadesEnum.ImpuestoSociedadesYCuentas)
                        {
                            // For example, a first payslip with DiasCotizados 30 starts
                            // DiasTrabajados at 30. A payslip without DatosCalculoNomina counts 0
                            // days.
                            datosTrabajadorSociedad.DiasTrabajados = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina.DiasCotizados : 0;
                        }
                        else
                            datosTrabajadorSociedad.DiasTrabajados = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina.DiasCotizadosAlta : 0;
                        // The running total starts from the first payslip's days and grows with
                        // each later payslip of the same Ficha.
                        datosTrabajadorSociedad.DiasTrabajadosTotales = datosTrabajadorSociedad.DiasTrabajados;
                        // Weekly hours are copied unchanged and may be null. They do not enter any
                        // calculation in this method.
                        datosTrabajadorSociedad.HorasSemanales = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.HorasTrabajoSemana : default(System.Nullable<decimal>);
                        // The stored coefficient is divided by 10. A null or zero value counts as
                        // 100, which is full time. For example, a stored 500 becomes 50.
                        datosTrabajadorSociedad.CoeficienteTiempoParcial = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.CoeficienteTiempoParcial != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.CoeficienteTiempoParcial != 0) ? (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.CoeficienteTiempoParcial) / 10 : 100;
                        // The calculation type read here decides the divisor computed on the next
                        // line.
                        tipoCalculo = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.GetTipoCalculo();
                        // Mensualizado payrolls use a 360-day year. Other payrolls use the day
                        // count that TotalDays returns between the start and end of PeriodoDesde's
                        // year.
                        diasTotalesAnho = (tipoCalculo == Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.TipoCalculoNominaEnum.Mensual) ? 360 : Ralrolio.Core.Infraestructure.Utils.DateTimeExtensions.TotalDays(Ralrolio.Core.Infraestructure.Utils.DateTimeExtensions.StartOfYear(PeriodoDesde), Ralrolio.Core.Infraestructure.Utils.DateTimeExtensions.EndOfYear(PeriodoDesde));
                        // Share of a full-time worker-year. For example, 180 days out of 360 at
                        // coefficient 50 gives 180/360 × 50 / 100 = 0.25.
                        datosTrabajadorSociedad.ValorIS = (((datosTrabajadorSociedad.DiasTrabajados) / diasTotalesAnho) * (decimal)datosTrabajadorSociedad.CoeficienteTiempoParcial) / 100;
                        // Resolved before the group update so the helper and the fichas set both
                        // refer to the same original ficha.
                        fichaOriginal = GetFichaOriginalTrasVencimientos(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador, ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha);
                        // On the first payslip of a Ficha, the group figures are left to
                        // AnyadirNominaTotalesListadoSociedades with the matching key.
                        if (datosTrabajadorSociedad.Sexo == "H")
                        {
                            // The row's Sexo and TipoContrato, computed just above, select one of
                            // four group keys. The "T" keys are never chosen here.
                            if (datosTrabajadorSociedad.TipoContrato == "Fijo")
                            {
                                // The key is passed into the helper, so the helper updates the
                                // matching entry in diccionarioFijos.
                                grupoClave = "FijoH";
                                // The helper runs before the original ficha is added to fichas, so
                                // it sees the set without the current one.
                                AnyadirNominaTotalesListadoSociedades(PeriodoDesde, PeriodoHasta, diccionarioFijos, nomina, datosTrabajadorSociedad, fichaPosterior, fichaAnterior, grupoClave, fichaOriginal, fichas, estaTrabajando, sueldosTrabajadores);
                            }
                            else
                            {
                                // Any contract not resolved to "Fijo", including a missing
                                // contract or contract type, goes to the NoFijo groups.
                                grupoClave = "NoFijoH";
                                // The arguments are the same as in the Fijo branch except
                                // grupoClave, so all four calls share the same dictionaries and
                                // neighbour fichas.
                                AnyadirNominaTotalesListadoSociedades(PeriodoDesde, PeriodoHasta, diccionarioFijos, nomina, datosTrabajadorSociedad, fichaPosterior, fichaAnterior, grupoClave, fichaOriginal, fichas, estaTrabajando, sueldosTrabajadores);
                            }
                        }
                        else
                        {
                            // Reached only when Sexo is "M", which needs an explicit Mujer value
                            // on the ficha.
                            if (datosTrabajadorSociedad.TipoContrato == "Fijo")
                            {
                                // Permanent female rows update the "FijoM" group through the
                                // helper.
                                grupoClave = "FijoM";
                                // The call receives the same shared fichas and sueldosTrabajadores
                                // objects as the male branches, so counts stay consistent across
                                // sexes.
                                AnyadirNominaTotalesListadoSociedades(PeriodoDesde, PeriodoHasta, diccionarioFijos, nomina, datosTrabajadorSociedad, fichaPosterior, fichaAnterior, grupoClave, fichaOriginal, fichas, estaTrabajando, sueldosTrabajadores);
                            }
                            else
                            {
                                // Non-permanent female rows use the "NoFijoM" key.
                                grupoClave = "NoFijoM";
                                // The call matches the other three; only the key differs.
                                AnyadirNominaTotalesListadoSociedades(PeriodoDesde, PeriodoHasta, diccionarioFijos, nomina, datosTrabajadorSociedad, fichaPosterior, fichaAnterior, grupoClave, fichaOriginal, fichas, estaTrabajando, sueldosTrabajadores);
                            }
                        }
                        // Added after the helper call, so this Ficha's later payslips take the
                        // else branch.
                        diccionarioTrabajadores.Add(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id, datosTrabajadorSociedad);
                        // Guarded because several fichas can share one original ficha, and
                        // Dictionary.Add throws on a duplicate key.
                        if (!fichas.ContainsKey(fichaOriginal.Id))
                            fichas.Add(fichaOriginal.Id, string.Empty);
                    }
                    else
                    {
                        // Later payslips overwrite the identity and contract fields, so the row
                        // shows the data of the last payslip processed.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CodigoTrabajador = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador != null ? Ralrolio.Core.Infraestructure.Utils.StringExtensions.Safe(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.CodigoTrabajador) : string.Empty;
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados += ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina.DiasCotizadosAlta : 0;
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].ApellidosNombre = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador != null ? Ralrolio.Core.Infraestructure.Utils.StringExtensions.Safe(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.CodigoTrabajador) + "-" + ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Numero + "-" + Ralrolio.Core.Infraestructure.Utils.StringExtensions.SubstringSafe(((Ralrolio.Evolution.Domain.Entities.Empresas.Persona)((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador).NombreCompleto, 0, 28) : string.Empty;
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].NifTrabajador = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).NifNie;
                        // Same null handling as on the first payslip: a missing ficha or contract
                        // gives null.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].FechaAlta = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null) ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.FechaAlta : default(System.Nullable<System.DateTime>);
                        // This branch does not look at fichaPosterior. The date is kept when the
                        // ficha is current or not marked DuplicadoPorError.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].FechaBaja = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.FechaAlta != null && (estaTrabajando || ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.RazonDuplicacion == null || ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.RazonDuplicacion.Value != Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.RazonDuplicacionEnum.DuplicadoPorError)) ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.FechaBaja : (System.Nullable<System.DateTime>)null;
                        // Sexo is recomputed and overwritten. The group branch below reads this
                        // new value, so a different sex on a later payslip sends that payslip's
                        // share to the other sex's group.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].Sexo = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosIdentificacion != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosIdentificacion.Sexo != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosIdentificacion.Sexo.Value == Ralrolio.Evolution.Domain.Entities.Maestros.TipoSexo.Mujer) ? "M"
                        : "H";
                        // Discapacidad is refreshed too, and the branch below splits the share by
                        // this latest value.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].Discapacidad = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.DatosContratoAfiliacion != null && (Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Redondear(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador) >= 33)) ? "S" : "N";
                        // Same 18-year test as on the first payslip. A missing worker or birth
                        // date gives an empty string.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].EsMenorEdad = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.FechaNacimiento != null) ? ((((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Trabajador.FechaNacimiento.Value.AddYears(18)) > System.DateTime.Now ? "S" : "N") : string.Empty;
                        // Code of the contract, empty unless the contract exists and has a
                        // non-empty Descripcion.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].Contrato = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null &&
                            ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato != null && !string.IsNullOrEmpty(((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato.Descripcion))
                            ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato.Codigo.ToString() : string.Empty;
                        // The refreshed TipoContrato decides between the Fijo and NoFijo groups
                        // below, so it must be set before those branches run.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].TipoContrato =
                            (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null &&
                            ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato.Tipo != null &&
                            ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.Contrato.Tipo.Value == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.TipoContratoEnum.Indefinido)
                            ? "Fijo"
                            : "No Fijo";
                        // DiasTrabajados holds only this payslip's days, while
                        // DiasTrabajadosTotales keeps accumulating across payslips.
                        if (TipoListado == TipoListadoDeSociedadesEnum.ListadoSociedades || TipoListado == TipoListadoDeSociedadesEnum.ImpuestoSociedadesYCuentas)
                        {
                            // DiasTrabajados is overwritten with this payslip's DiasCotizados,
                            // which is the value used by the ValorIS and PlantillaMedia shares
                            // below.
                            diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina.DiasCotizados : 0;
                            // For example, a first payslip of 30 days and a second of 31 take
                            // DiasTrabajadosTotales from 30 to 61.
                            diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajadosTotales += ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina.DiasCotizados : 0;
                        }
                        else
                        {
                            // Other listing types follow the same pattern with DiasCotizadosAlta.
                            diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina.DiasCotizadosAlta : 0;
                            // The total grows by DiasCotizadosAlta, with 0 counted when
                            // DatosCalculoNomina is missing.
                            diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajadosTotales += ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina.DiasCotizadosAlta : 0;
                        }
                        // Weekly hours are refreshed from the current payslip's contract and may
                        // be null.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].HorasSemanales = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null ? ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.HorasTrabajoSemana : default(System.Nullable<decimal>);
                        // Same coefficient rule as the first payslip: divide by 10, or use 100
                        // when the value is null or zero.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial = (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.CoeficienteTiempoParcial != null && ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.CoeficienteTiempoParcial != 0) ? (((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.DatosContrato.CoeficienteTiempoParcial) / 10 : 100;
                        // Taken from this payslip's Ficha object, just before the divisor is
                        // worked out.
                        tipoCalculo = ((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.GetTipoCalculo();
                        // Recomputed per payslip because the calculation type comes from this
                        // payslip's Ficha.
                        diasTotalesAnho = (tipoCalculo == Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.TipoCalculoNominaEnum.Mensual) ? 360 : Ralrolio.Core.Infraestructure.Utils.DateTimeExtensions.TotalDays(Ralrolio.Core.Infraestructure.Utils.DateTimeExtensions.StartOfYear(PeriodoDesde), Ralrolio.Core.Infraestructure.Utils.DateTimeExtensions.EndOfYear(PeriodoDesde));
                        // ValorIS adds this payslip's share to the running value. For example, two
                        // payslips of 30 days each at 360 and coefficient 100 add 30/360 each, for
                        // a total of about 0.1667.
                        diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].ValorIS = diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].ValorIS + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;

                        // For payslips after the first, each share goes straight into the group's
                        // average headcount. The disabled and non-disabled figures are kept apart.
                        if (diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].Sexo == "H")
                        {
                            // Each later payslip adds to the group the same share it added to
                            // ValorIS. For example, 30 days on a 360-day year at coefficient 100
                            // adds 30/360 × 100 / 100 ≈ 0.0833.
                            if (diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].TipoContrato == "Fijo")
                            {
                                // A worker with Discapacidad "S" adds only to
                                // PlantillaMediaDiscapacidad, never to PlantillaMedia, so the two
                                // figures do not overlap.
                                if (diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].Discapacidad == "S")
                                    diccionarioFijos["FijoH"].PlantillaMediaDiscapacidad = diccionarioFijos["FijoH"].PlantillaMediaDiscapacidad + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;
                                else
                                    diccionarioFijos["FijoH"].PlantillaMedia = diccionarioFijos["FijoH"].PlantillaMedia + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;
                            }
                            else
                            {
                                // Non-permanent men: the share goes to NoFijoH, again split by
                                // Discapacidad.
                                if (diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].Discapacidad == "S")
                                    diccionarioFijos["NoFijoH"].PlantillaMediaDiscapacidad = diccionarioFijos["NoFijoH"].PlantillaMediaDiscapacidad + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;
                                else
                                    diccionarioFijos["NoFijoH"].PlantillaMedia = diccionarioFijos["NoFijoH"].PlantillaMedia + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;
                            }
                        }
                        else
                        {
                            // Women's branch, with the same structure using the FijoM and NoFijoM
                            // keys.
                            if (diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].TipoContrato == "Fijo")
                            {
                                // For example, a disabled permanent woman with 31 days on a
                                // 365-day year at coefficient 50 adds 31/365 × 50 / 100 ≈ 0.0425
                                // to FijoM.PlantillaMediaDiscapacidad.
                                if (diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].Discapacidad == "S")
                                    diccionarioFijos["FijoM"].PlantillaMediaDiscapacidad = diccionarioFijos["FijoM"].PlantillaMediaDiscapacidad + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;
                                else
                                    diccionarioFijos["FijoM"].PlantillaMedia = diccionarioFijos["FijoM"].PlantillaMedia + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;
                            }
                            else
                            {
                                // Non-permanent women, split the same way between the disability
                                // and non-disability figures.
                                if (diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].Discapacidad == "S")
                                    diccionarioFijos["NoFijoM"].PlantillaMediaDiscapacidad = diccionarioFijos["NoFijoM"].PlantillaMediaDiscapacidad + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;
                                else
                                    diccionarioFijos["NoFijoM"].PlantillaMedia = diccionarioFijos["NoFijoM"].PlantillaMedia + (((diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].DiasTrabajados) / diasTotalesAnho) * (decimal)diccionarioTrabajadores[((Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Sueldo)nomina).Ficha.Id].CoeficienteTiempoParcial) / 100;
                            }
                        }
                    }
                }
            }
            // Company totals are sums of the H and M groups. They must be computed after the loop,
            // because they copy final values and do not update later.
            diccionarioFijos["FijoT"].TrabajadoresAltaInicio = diccionarioFijos["FijoH"].TrabajadoresAltaInicio + diccionarioFijos["FijoM"].TrabajadoresAltaInicio;
            // Hires during the period for the permanent total: the male and female groups added
            // together.
            diccionarioFijos["FijoT"].AltasDurantePeriodo = diccionarioFijos["FijoH"].AltasDurantePeriodo + diccionarioFijos["FijoM"].AltasDurantePeriodo;
            // Terminations during the period, summed the same way.
            diccionarioFijos["FijoT"].BajasDurantePeriodo = diccionarioFijos["FijoH"].BajasDurantePeriodo + diccionarioFijos["FijoM"].BajasDurantePeriodo;
            // Headcount at period end for permanent contracts, as the sum of both sexes.
            diccionarioFijos["FijoT"].TrabajadoresAltaFinal = diccionarioFijos["FijoH"].TrabajadoresAltaFinal + diccionarioFijos["FijoM"].TrabajadoresAltaFinal;
            // Disability average headcount, kept apart from PlantillaMedia just as in the per-sex
            // groups.
            diccionarioFijos["FijoT"].PlantillaMediaDiscapacidad = diccionarioFijos["FijoH"].PlantillaMediaDiscapacidad + diccionarioFijos["FijoM"].PlantillaMediaDiscapacidad;
            // For example, FijoH.PlantillaMedia of 2.5 and FijoM.PlantillaMedia of 1.75 give
            // FijoT.PlantillaMedia of 4.25.
            diccionarioFijos["FijoT"].PlantillaMedia = diccionarioFijos["FijoH"].PlantillaMedia + diccionarioFijos["FijoM"].PlantillaMedia;
            // The non-permanent totals repeat the same six sums over the NoFijoH and NoFijoM
            // groups.
            diccionarioFijos["NoFijoT"].TrabajadoresAltaInicio = diccionarioFijos["NoFijoH"].TrabajadoresAltaInicio + diccionarioFijos["NoFijoM"].TrabajadoresAltaInicio;
            // Non-permanent hires during the period, male plus female.
            diccionarioFijos["NoFijoT"].AltasDurantePeriodo = diccionarioFijos["NoFijoH"].AltasDurantePeriodo + diccionarioFijos["NoFijoM"].AltasDurantePeriodo;
            // Non-permanent terminations during the period, male plus female.
            diccionarioFijos["NoFijoT"].BajasDurantePeriodo = diccionarioFijos["NoFijoH"].BajasDurantePeriodo + diccionarioFijos["NoFijoM"].BajasDurantePeriodo;
            // Non-permanent headcount at period end.
            diccionarioFijos["NoFijoT"].TrabajadoresAltaFinal = diccionarioFijos["NoFijoH"].TrabajadoresAltaFinal + diccionarioFijos["NoFijoM"].TrabajadoresAltaFinal;
            // Non-permanent disability average headcount.
            diccionarioFijos["NoFijoT"].PlantillaMediaDiscapacidad = diccionarioFijos["NoFijoH"].PlantillaMediaDiscapacidad + diccionarioFijos["NoFijoM"].PlantillaMediaDiscapacidad;
            // Last sum. After it, all six groups hold their final values for the caller.
            diccionarioFijos["NoFijoT"].PlantillaMedia = diccionarioFijos["NoFijoH"].PlantillaMedia + diccionarioFijos["NoFijoM"].PlantillaMedia;
        }
    }
}
