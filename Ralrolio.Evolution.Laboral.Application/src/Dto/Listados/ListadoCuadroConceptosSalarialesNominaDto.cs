/*
 * Models a payroll summary grid: one row per salary concept holding twelve monthly amounts, plus a
 * report object that groups those rows into seven lists. Each ListadoCSCuadroDto row also carries
 * a name, a code and two more sets of twelve monthly decimals (the Cantidad and the month-Total
 * values). Only the plain month amounts (Enero to Diciembre) take part in the row's arithmetic:
 * Total, NumMesesTrabajados, LineaConValoresCero, SetToCero, SumarConcepto, the three
 * month-indexed variation methods and Clone. Callers build up rows by adding, subtracting or
 * overwriting amounts by month number 1 to 12. EliminarTodasLasLineasVacias on the report then
 * drops every row whose twelve amounts are all zero.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Dto ListadoCuadroConceptosSalarialesNominaDto
    /// </summary>
    public class ListadoCSCuadroDto
    {
        /// <summary>
        /// Row label. Total compares it exactly, case-sensitively, against "Coste Diario" to choose
        /// between a yearly sum and an average over the months that have a value.
        /// </summary>
        private string nombreCS;
        /// <summary>
        /// Twelve monthly amounts, January to December. These are the only values read by Total,
        /// NumMesesTrabajados, LineaConValoresCero, SumarConcepto and the variation methods.
        /// </summary>
        private decimal enero;
        private decimal febrero;
        private decimal marzo;
        private decimal abril;
        private decimal mayo;
        private decimal junio;
        private decimal julio;
        private decimal agosto;
        private decimal septiembre;
        private decimal octubre;
        private decimal noviembre;
        private decimal diciembre;
        /// <summary>
        /// Concept code, kept alongside the name. Clone copies it, but none of the row's arithmetic
        /// reads it.
        /// </summary>
        private string codigoConceptoSalarial;
        /// <summary>
        /// Per-month quantities. They are reached only through their properties; no method in this
        /// class reads them, resets them or copies them.
        /// </summary>
        private decimal enerocantidad;
        private decimal febrerocantidad;
        private decimal marzocantidad;
        private decimal abrilcantidad;
        private decimal mayocantidad;
        private decimal juniocantidad;
        private decimal juliocantidad;
        private decimal agostocantidad;
        private decimal septiembrecantidad;
        private decimal octubrecantidad;
        private decimal noviembrecantidad;
        private decimal diciembrecantidad;
        /// <summary>
        /// Per-month totals stored as plain values. They are unrelated to the computed Total
        /// property, which is derived from the amount fields alone.
        /// </summary>
        private decimal eneroTotal;
        private decimal febreroTotal;
        private decimal marzoTotal;
        private decimal abrilTotal;
        private decimal mayoTotal;
        private decimal junioTotal;
        private decimal julioTotal;
        private decimal agostoTotal;
        private decimal septiembreTotal;
        private decimal octubreTotal;
        private decimal noviembreTotal;
        private decimal diciembreTotal;


        /// <summary>
        /// Leaves every decimal at 0 and the name and code at null. Clone relies on this
        /// constructor and then assigns the values it copies.
        /// </summary>
        public ListadoCSCuadroDto()
        { }

        /// <summary>
        /// Crea una instancia de la clase ListadoCSCuadroDto
        /// </summary>
        public ListadoCSCuadroDto(string nombreCS)
        {
            // Assigns through the property rather than the field, so any later logic added to the
            // NombreCS setter also runs here.
            this.NombreCS = nombreCS;
        }

        /// <summary>
        /// May be null or empty. Total handles that case by taking the plain-sum branch.
        /// </summary>
        public string NombreCS
        {
            get
            {
                return nombreCS;
            }
            set
            {
                nombreCS = value;
            }
        }
        #region Propiedades

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Enero
        {
            // Month 1 slot. SumarVariacion, RestarVariacion and SetearVariacion map mes == 1 here,
            // and the remaining properties follow in calendar order up to mes == 12.
            get
            {
                return enero;
            }
            set
            {
                enero = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Febrero
        {
            get
            {
                return febrero;
            }
            set
            {
                febrero = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Marzo
        {
            get
            {
                return marzo;
            }
            set
            {
                marzo = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Abril
        {
            get
            {
                return abril;
            }
            set
            {
                abril = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Mayo
        {
            get
            {
                return mayo;
            }
            set
            {
                mayo = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Junio
        {
            get
            {
                return junio;
            }
            set
            {
                junio = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Julio
        {
            get
            {
                return julio;
            }
            set
            {
                julio = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Agosto
        {
            get
            {
                return agosto;
            }
            set
            {
                agosto = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Septiembre
        {
            get
            {
                return septiembre;
            }
            set
            {
                septiembre = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Octubre
        {
            get
            {
                return octubre;
            }
            set
            {
                octubre = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Noviembre
        {
            get
            {
                return noviembre;
            }
            set
            {
                noviembre = value;
            }
        }

        /// <summary>
        /// Variable Total para el listado cuadro de CS de la nomina del trabajador
        /// </summary>
        public decimal Diciembre
        {
            get
            {
                return diciembre;
            }
            set
            {
                diciembre = value;
            }
        }

        /// <summary>
        /// Total del concepto salarial
        /// </summary>
        public decimal Total
        {
            // The result depends on the row name. For "Coste Diario", the twelve amounts are
            // summed and divided by the number of non-zero months; for any other name, the plain
            // twelve-month sum is returned. Example: Enero 30, Marzo 33, all other months 0. For
            // "Coste Diario" this gives 63 / 2 = 31.5; for any other name it gives 63.
            get 
            {
                // Checking for null or empty first means a row with no name never reaches the
                // average branch.
                if (!string.IsNullOrEmpty(NombreCS) && NombreCS == "Coste Diario")
                    if (NumMesesTrabajados() != 0)
                        return ((this.Enero + this.Febrero + this.Marzo + this.Abril + this.Mayo + this.Junio + this.Julio + this.Agosto + this.Septiembre + this.Octubre + this.Noviembre + this.Diciembre)) / NumMesesTrabajados();
                    else return 0;
                else
                    return this.Enero + this.Febrero + this.Marzo + this.Abril + this.Mayo + this.Junio + this.Julio + this.Agosto + this.Septiembre + this.Octubre + this.Noviembre + this.Diciembre;
            }
        }         
        #endregion

        /// <summary>
        /// Counts how many of the twelve amounts differ from zero. Negative values count as well,
        /// so Enero -5 and Febrero 10 give 2. Total uses the count as the divisor for the "Coste
        /// Diario" average.
        /// </summary>
        public decimal NumMesesTrabajados()
        {
            // Declared as decimal so that Total's division stays entirely in decimal arithmetic,
            // with no integer division or conversion.
            decimal num = 0;
            if (Enero != 0)
                num++;
            if (Febrero != 0)
                num++;
            if (Marzo != 0)
                num++;
            if (Abril != 0)
                num++;
            if (Mayo != 0)
                num++;
            if (Junio != 0)
                num++;
            if (Julio != 0)
                num++;
            if (Agosto != 0)
                num++;
            if (Septiembre != 0)
                num++;
            if (Octubre != 0)
                num++;
            if (Noviembre != 0)
                num++;
            if (Diciembre != 0)
                num++;

            return num;
        }

        /// <summary>
        /// Zeroes only the twelve monthly amounts. The name, the code, the Cantidad values and the
        /// month-Total values stay as they were. Afterwards, LineaConValoresCero returns true and
        /// Total returns 0.
        /// </summary>
        public void SetToCero()
        {
            this.Enero = 0;
            this.Febrero = 0;
            this.Marzo = 0;
            this.Abril = 0;
            this.Mayo = 0;
            this.Junio = 0;
            this.Julio = 0;
            this.Agosto = 0;
            this.Septiembre = 0;
            this.Octubre = 0;
            this.Noviembre = 0;
            this.Diciembre = 0;
        }

        /// <summary>
        /// Concept code property with no logic. Clone carries it over to the copy.
        /// </summary>
        public string CodigoConceptoSalarial
        {
            get
            {
                return codigoConceptoSalarial;
            }
            set
            {
                codigoConceptoSalarial = value;
            }
        }

        /// <summary>
        /// True when all twelve amounts are exactly zero, which is the same condition as
        /// NumMesesTrabajados() == 0. The Cantidad and month-Total values are ignored.
        /// EliminarTodasLasLineasVacias uses this result to decide which rows to drop.
        /// </summary>
        public bool LineaConValoresCero()
        {
            if (Enero == 0 && Febrero == 0 && Marzo == 0 && Abril == 0 && Mayo == 0 && Junio == 0 && Julio == 0 && Agosto == 0
                && Septiembre == 0 && Octubre == 0 && Noviembre == 0 && Diciembre == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Adds another row into this one, month by month; the other row is left unchanged.
        /// Example: this.Enero 100 plus listado.Enero 20 gives 120, and so on for each month. The
        /// name, code and Cantidad and month-Total values are not merged. A null listado raises
        /// NullReferenceException on its first read.
        /// </summary>
        public void SumarConcepto(ListadoCSCuadroDto listado)
        {
            this.Enero = this.Enero + listado.Enero; 
            this.Febrero = this.Febrero + listado.Febrero; 
            this.Marzo = this.Marzo + listado.Marzo; 
            this.Abril = this.Abril + listado.Abril; 
            this.Mayo = this.Mayo + listado.Mayo; 
            this.Junio = this.Junio + listado.Junio; 
            this.Julio = this.Julio + listado.Julio; 
            this.Agosto = this.Agosto + listado.Agosto; 
            this.Septiembre = this.Septiembre + listado.Septiembre; 
            this.Octubre = this.Octubre + listado.Octubre; 
            this.Noviembre = this.Noviembre + listado.Noviembre; 
            this.Diciembre = this.Diciembre + listado.Diciembre; 
        }

        /// <summary>
        /// Adds the value to the single month selected by mes. Example: mes 3 with value 10 turns
        /// Marzo 40 into 50. A null value, or a mes outside 1 to 12, leaves the row unchanged
        /// without any error.
        /// </summary>
        public void SumarVariacion(decimal? formacionContinua, int mes)
        {
            // Null means "no change" here, which is different from 0. Both leave the row the same
            // in this method, but they behave differently in SetearVariacion.
            if (formacionContinua.HasValue)
            {
                switch (mes)
                {
                    case 1:
                        this.Enero = this.Enero + formacionContinua.Value;
                        break;
                    case 2:
                        this.Febrero = this.Febrero + formacionContinua.Value;
                        break;
                    case 3:
                        this.Marzo = this.Marzo + formacionContinua.Value;
                        break;
                    case 4:
                        this.Abril = this.Abril + formacionContinua.Value;
                        break;
                    case 5:
                        this.Mayo = this.Mayo + formacionContinua.Value;
                        break;
                    case 6:
                        this.Junio = this.Junio + formacionContinua.Value;
                        break;
                    case 7:
                        this.Julio = this.Julio + formacionContinua.Value;
                        break;
                    case 8:
                        this.Agosto = this.Agosto + formacionContinua.Value;
                        break;
                    case 9:
                        this.Septiembre = this.Septiembre + formacionContinua.Value;
                        break;
                    case 10:
                        this.Octubre = this.Octubre + formacionContinua.Value;
                        break;
                    case 11:
                        this.Noviembre = this.Noviembre + formacionContinua.Value;
                        break;
                    case 12:
                        this.Diciembre = this.Diciembre + formacionContinua.Value;
                        break;
                    // Month numbers outside 1 to 12, including 0 and negative numbers, fall
                    // through here and do nothing.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of SumarVariacion, subtracting instead of adding. If the result lands exactly on
        /// zero, that month stops counting in NumMesesTrabajados. Example: Abril 50 with mes 4 and
        /// value 50 gives 0, so the "Coste Diario" average divides by one month fewer. Any other
        /// result, including a negative one, still counts as a month with a value.
        /// </summary>
        public void RestarVariacion(decimal? formacionContinua, int mes)
        {
            if (formacionContinua.HasValue)
            {
                switch (mes)
                {
                    case 1:
                        this.Enero = this.Enero - formacionContinua.Value;
                        break;
                    case 2:
                        this.Febrero = this.Febrero - formacionContinua.Value;
                        break;
                    case 3:
                        this.Marzo = this.Marzo - formacionContinua.Value;
                        break;
                    case 4:
                        this.Abril = this.Abril - formacionContinua.Value;
                        break;
                    case 5:
                        this.Mayo = this.Mayo - formacionContinua.Value;
                        break;
                    case 6:
                        this.Junio = this.Junio - formacionContinua.Value;
                        break;
                    case 7:
                        this.Julio = this.Julio - formacionContinua.Value;
                        break;
                    case 8:
                        this.Agosto = this.Agosto - formacionContinua.Value;
                        break;
                    case 9:
                        this.Septiembre = this.Septiembre - formacionContinua.Value;
                        break;
                    case 10:
                        this.Octubre = this.Octubre - formacionContinua.Value;
                        break;
                    case 11:
                        this.Noviembre = this.Noviembre - formacionContinua.Value;
                        break;
                    case 12:
                        this.Diciembre = this.Diciembre - formacionContinua.Value;
                        break;
                    // Out-of-range months are ignored, the same as in SumarVariacion.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Overwrites the chosen month instead of accumulating. A null value keeps the existing
        /// amount, while an explicit 0 clears it, which can make LineaConValoresCero true.
        /// </summary>
        public void SetearVariacion(decimal? formacionContinua, int mes)
        {
            if (formacionContinua.HasValue)
            {
                switch (mes)
                {
                    case 1:
                        this.Enero = formacionContinua.Value;
                        break;
                    case 2:
                        this.Febrero = formacionContinua.Value;
                        break;
                    case 3:
                        this.Marzo = formacionContinua.Value;
                        break;
                    case 4:
                        this.Abril = formacionContinua.Value;
                        break;
                    case 5:
                        this.Mayo = formacionContinua.Value;
                        break;
                    case 6:
                        this.Junio = formacionContinua.Value;
                        break;
                    case 7:
                        this.Julio = formacionContinua.Value;
                        break;
                    case 8:
                        this.Agosto = formacionContinua.Value;
                        break;
                    case 9:
                        this.Septiembre = formacionContinua.Value;
                        break;
                    case 10:
                        this.Octubre = formacionContinua.Value;
                        break;
                    case 11:
                        this.Noviembre = formacionContinua.Value;
                        break;
                    case 12:
                        this.Diciembre = formacionContinua.Value;
                        break;
                    // Out-of-range months are ignored, the same as in the other variation methods.
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Builds a new row with the same name, code and twelve amounts. The copy's Cantidad and
        /// month-Total values are left at 0. Decimals are value types and strings are immutable, so
        /// later changes to either row do not affect the other.
        /// </summary>
        internal ListadoCSCuadroDto Clone()
        {
            // Uses the parameterless constructor followed by an object initializer, so every
            // assignment goes through the property setters.
            return new ListadoCSCuadroDto
            {
                 NombreCS = NombreCS,
                 Enero = Enero,
                 Febrero = Febrero,
                 Marzo = Marzo,
                 Abril = Abril,
                 Mayo = Mayo,
                 Junio = Junio,
                 Julio = Julio,
                 Agosto = Agosto,
                 Septiembre = Septiembre,
                 Octubre = Octubre,
                 Noviembre = Noviembre,
                 Diciembre = Diciembre,
                 CodigoConceptoSalarial = CodigoConceptoSalarial
            };
        }

        /// <summary>
        /// Start of the twelve per-month quantity properties, plain get and set with no arithmetic.
        /// SetToCero, SumarConcepto and Clone do not touch them.
        /// </summary>
        public decimal EneroCantidad
        {
            get
            {
                return enerocantidad;
            }
            set
            {
                enerocantidad = value;
            }
        }

        public decimal FebreroCantidad
        {
            get
            {
                return febrerocantidad;
            }
            set
            {
                febrerocantidad = value;
            }
        }

        public decimal MarzoCantidad
        {
            get
            {
                return marzocantidad;
            }
            set
            {
                marzocantidad = value;
            }
        }

        public decimal AbrilCantidad
        {
            get
            {
                return abrilcantidad;
            }
            set
            {
                abrilcantidad = value;
            }
        }

        public decimal MayoCantidad
        {
            get
            {
                return mayocantidad;
            }
            set
            {
                mayocantidad = value;
            }
        }

        public decimal JunioCantidad
        {
            get
            {
                return juniocantidad;
            }
            set
            {
                juniocantidad = value;
            }
        }

        public decimal JulioCantidad
        {
            get
            {
                return juliocantidad;
            }
            set
            {
                juliocantidad = value;
            }
        }

        public decimal AgostoCantidad
        {
            get
            {
                return agostocantidad;
            }
            set
            {
                agostocantidad = value;
            }
        }

        public decimal SeptiembreCantidad
        {
            get
            {
                return septiembrecantidad;
            }
            set
            {
                septiembrecantidad = value;
            }
        }

        public decimal OctubreCantidad
        {
            get
            {
                return octubrecantidad;
            }
            set
            {
                octubrecantidad = value;
            }
        }

        public decimal NoviembreCantidad
        {
            get
            {
                return noviembrecantidad;
            }
            set
            {
                noviembrecantidad = value;
            }
        }

        public decimal DiciembreCantidad
        {
            get
            {
                return diciembrecantidad;
            }
            set
            {
                diciembrecantidad = value;
            }
        }

        /// <summary>
        /// Start of the twelve per-month total properties. These are stored values that callers
        /// set; they are not computed from the amounts and do not feed the Total property.
        /// </summary>
        public decimal EneroTotal
        {
            get
            {
                return eneroTotal;
            }
            set
            {
                eneroTotal = value;
            }
        }

        public decimal FebreroTotal
        {
            get
            {
                return febreroTotal;
            }
            set
            {
                febreroTotal = value;
            }
        }

        public decimal MarzoTotal
        {
            get
            {
                return marzoTotal;
            }
            set
            {
                marzoTotal = value;
            }
        }

        public decimal AbrilTotal
        {
            get
            {
                return abrilTotal;
            }
            set
            {
                abrilTotal = value;
            }
        }

        public decimal MayoTotal
        {
            get
            {
                return mayoTotal;
            }
            set
            {
                mayoTotal = value;
            }
        }

        public decimal JunioTotal
        {
            get
            {
                return junioTotal;
            }
            set
            {
                junioTotal = value;
            }
        }

        public decimal JulioTotal
        {
            get
            {
                return julioTotal;
            }
            set
            {
                julioTotal = value;
            }
        }

        public decimal AgostoTotal
        {
            get
            {
                return agostoTotal;
            }
            set
            {
                agostoTotal = value;
            }
        }

        public decimal SeptiembreTotal
        {
            get
            {
                return septiembreTotal;
            }
            set
            {
                septiembreTotal = value;
            }
        }

        public decimal OctubreTotal
        {
            get
            {
                return octubreTotal;
            }
            set
            {
                octubreTotal = value;
            }
        }

        public decimal NoviembreTotal
        {
            get
            {
                return noviembreTotal;
            }
            set
            {
                noviembreTotal = value;
            }
        }

        public decimal DiciembreTotal
        {
            get
            {
                return diciembreTotal;
            }
            set
            {
                diciembreTotal = value;
            }
        }
    }

    /// <summary>
    /// Report payload that extends ReportHeaderDto with a date and seven lists of grid rows. Each
    /// list holds one section of the report, such as earnings, deductions, net total, bases,
    /// company cost, other concepts, and days and hours.
    /// </summary>
    public class ListadoCuadroConceptosSalarialesNominaDto : ReportHeaderDto
    {
        /// <summary>
        /// Report date. It stays at default(DateTime) unless a caller sets it.
        /// </summary>
        private DateTime fechaHoy;
        /// <summary>
        /// Seven row lists, one per report section. Each one starts as an empty List, so callers
        /// can add to it straight away.
        /// </summary>
        private IList<ListadoCSCuadroDto> conceptosSalarialesNomina;
        private IList<ListadoCSCuadroDto> csDescuentos;
        private IList<ListadoCSCuadroDto> totalNeto;
        private IList<ListadoCSCuadroDto> csBases;
        private IList<ListadoCSCuadroDto> totalCosteEmpresa;
        private IList<ListadoCSCuadroDto> otrosCS;
        private IList<ListadoCSCuadroDto> diasYHoras;

        /// <summary>
        /// Crea una nueva instancia de la clase ListadoCuadroConceptosSalarialesNominaDto
        /// </summary>
        public ListadoCuadroConceptosSalarialesNominaDto()
        {
            // Creates every list up front, so a new instance never has null sections.
            // EliminarTodasLasLineasVacias depends on this unless a setter later replaces a list.
            ConceptosSalarialesNomina = new List<ListadoCSCuadroDto>();
            CSDescuentos = new List<ListadoCSCuadroDto>();
            TotalNeto = new List<ListadoCSCuadroDto>();
            CSBases = new List<ListadoCSCuadroDto>();
            TotalCosteEmpresa = new List<ListadoCSCuadroDto>();
            OtrosCS = new List<ListadoCSCuadroDto>();
            DiasYHoras = new List<ListadoCSCuadroDto>();
        }

        /// <summary>
        /// Crea una nueva instancia de la clase ListadoCuadroConceptosSalarialesNominaDto
        /// </summary>
        public ListadoCuadroConceptosSalarialesNominaDto(TrabajadorListadoDto trabajador)
            : base(trabajador)
        {
            // Same list setup as the parameterless constructor. The trabajador argument goes only
            // to the ReportHeaderDto base constructor.
            ConceptosSalarialesNomina = new List<ListadoCSCuadroDto>();
            CSDescuentos = new List<ListadoCSCuadroDto>();
            TotalNeto = new List<ListadoCSCuadroDto>();
            CSBases = new List<ListadoCSCuadroDto>();
            TotalCosteEmpresa = new List<ListadoCSCuadroDto>();
            OtrosCS = new List<ListadoCSCuadroDto>();
            DiasYHoras = new List<ListadoCSCuadroDto>();
        }

		#region Propiedades

        /// <summary>
        /// FechaHoy
        /// </summary>
        public DateTime FechaHoy
        {
            // Plain date property with no validation.
            get
            {
                return fechaHoy;
            }
            set
            {
                fechaHoy = value;
            }
        }

        /// <summary>
        /// Conceptos salariales de la nomina
        /// </summary>
        public IList<ListadoCSCuadroDto> ConceptosSalarialesNomina
        {
            // The setter accepts any IList, including null or a fixed-size one. A null section
            // makes EliminarTodasLasLineasVacias throw NullReferenceException when it reads Count.
            // A fixed-size list, such as an array, makes RemoveAt throw NotSupportedException.
            get
            {
                return conceptosSalarialesNomina;
            }
            set
            {
                conceptosSalarialesNomina = value;
            }
        }

        /// <summary>
        /// Conceptos salariales de descuentos
        /// </summary>
        public IList<ListadoCSCuadroDto> CSDescuentos
        {
            get
            {
                return csDescuentos;
            }
            set
            {
                csDescuentos = value;
            }
        }

        /// <summary>
        /// Total neto
        /// </summary>
        public IList<ListadoCSCuadroDto> TotalNeto
        {
            get
            {
                return totalNeto;
            }
            set
            {
                totalNeto = value;
            }
        }

        /// <summary>
        /// Conceptos salariales de bases
        /// </summary>
        public IList<ListadoCSCuadroDto> CSBases
        {
            get
            {
                return csBases;
            }
            set
            {
                csBases = value;
            }
        }

        /// <summary>
        /// Total coste empresa
        /// </summary>
        public IList<ListadoCSCuadroDto> TotalCosteEmpresa
        {
            get
            {
                return totalCosteEmpresa;
            }
            set
            {
                totalCosteEmpresa = value;
            }
        }

        /// <summary>
        /// Otros conceptos salariales
        /// </summary>
        public IList<ListadoCSCuadroDto> OtrosCS
        {
            get
            {
                return otrosCS;
            }
            set
            {
                otrosCS = value;
            }
        }

        /// <summary>
        /// Dias y horas
        /// </summary>
        public IList<ListadoCSCuadroDto> DiasYHoras
        {
            get
            {
                return diasYHoras;
            }
            set
            {
                diasYHoras = value;
            }
        }
        #endregion

        /// <summary>
        /// Removes, from all seven sections, every row whose twelve amounts are all zero. Rows that
        /// have only Cantidad or month-Total values set are still removed. The remaining rows keep
        /// their relative order.
        /// </summary>
        public void EliminarTodasLasLineasVacias()
        {
            // Iterates from the end because RemoveAt shifts the later items down by one. Example:
            // [A zero, B zero, C] read forwards would remove A at index 0, move B into index 0,
            // continue at index 1 and never check B. Read backwards, each removal affects only
            // indexes that have already been visited.
            for (int i = ConceptosSalarialesNomina.Count - 1; i >= 0; i--)
            {
                // LineaConValoresCero tests only the twelve monthly amounts.
                if (ConceptosSalarialesNomina[i].LineaConValoresCero())
                    ConceptosSalarialesNomina.RemoveAt(i);
            }

            // Same backwards removal applied to the deductions section.
            for (int i = CSDescuentos.Count - 1; i >= 0; i--)
            {
                if (CSDescuentos[i].LineaConValoresCero())
                    CSDescuentos.RemoveAt(i);
            }
            // Same backwards removal applied to the net-total section.
            for (int i = TotalNeto.Count - 1; i >= 0; i--)
            {
                if (TotalNeto[i].LineaConValoresCero())
                    TotalNeto.RemoveAt(i);
            }
            // Same backwards removal applied to the bases section.
            for (int i = CSBases.Count - 1; i >= 0; i--)
            {
                if (CSBases[i].LineaConValoresCero())
                    CSBases.RemoveAt(i);
            }
            // Same backwards removal applied to the company-cost section.
            for (int i = TotalCosteEmpresa.Count - 1; i >= 0; i--)
            {
                if (TotalCosteEmpresa[i].LineaConValoresCero())
                    TotalCosteEmpresa.RemoveAt(i);
            }
            // Same backwards removal applied to the other-concepts section.
            for (int i = OtrosCS.Count - 1; i >= 0; i--)
            {
                if (OtrosCS[i].LineaConValoresCero())
                    OtrosCS.RemoveAt(i);
            }
            // Same backwards removal applied to the days-and-hours section. A row here counts as
            // empty only when its twelve amounts are zero.
            for (int i = DiasYHoras.Count - 1; i >= 0; i--)
            {
                if (DiasYHoras[i].LineaConValoresCero())
                    DiasYHoras.RemoveAt(i);
            }
        }
    }
}
