using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Specifications;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Clase Base para clases Calculo de Nominas
    /// </summary>

    public abstract partial class CalculoNominaBase : ICalculoNomina
    {

        /// <summary>
        ///   Obtiene un valor indicando si hay variaciones que tengan el concepto de trabajador ExcesoVacacionesDisfrutadas
        /// </summary>
        public bool HasVariacionConceptoExcesoVacacionesDisfrutradas
        {
            // True when a severance worker item exists among the special items for the
            // excess-holidays-taken concept.
            get { return (ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(ConceptosNominaEnum.ExcesoVacacionesDisfrutadas) != null); }
        }

        /// <summary>
        /// Obtiene todas las Fichas existentes en el mes de la Nomina
        /// Para obtener dichas fichas se tiene en cuenta que la Ficha en el mes tenga vigente el contrato (Fecha Baja > Comienzo del mes o Fecha Baja = null y Fecha alta <= fin de mes )
        /// </summary>
        public IList<Ficha> FichasDelMes
        {
            get
            {
                // Computed once and cached. A calculation without a worker, or with a worker whose
                // Id is still the default, caches an empty list and never queries again.
                if (fichasDelMes == null)
                {
                    fichasDelMes = new List<Ficha>();
                    // The month always runs from day 1 to the end of its last day, whatever day
                    // FechaInicio falls on.
                    var fechaInicio = new DateTime(FechaInicio.Year, FechaInicio.Month, 1);
                    var fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
                    if (Trabajador != null && Trabajador.Id != default(int))
                    {
                        // A contract overlaps the month when it starts before or at the end of the
                        // month and ends at or after the first day; an empty end date counts as
                        // open. Contracts with no start date are dropped. The rest are ordered by
                        // start date and then end date.
                        fichasDelMes = RepositoryFactory
                            .GetAll<Trabajador>()
                            .Where(t => t.Id == Trabajador.Id)
                            .SelectMany(t => t.Fichas.Where(ficha => (ficha.DatosContrato.FechaAlta == null || ficha.DatosContrato.FechaAlta.Value <= fechaFin) && (ficha.DatosContrato.FechaBaja == null || ficha.DatosContrato.FechaBaja.Value >= fechaInicio)))
                            .Where(ficha => ficha.DatosContrato.FechaAlta != null)
                            .OrderBy(ficha => ficha.DatosContrato.FechaAlta.Value).ThenBy(ficha => ficha.DatosContrato.FechaBaja)
                            .ToList();
                    }
                }
                return fichasDelMes;
            }
        }

        /// <summary>
        /// Obtiene las variaciones de tipo VariacionPeriodo para el mes y el año de la nomina
        /// </summary>
        public IList<VariacionPeriodoIT> VariacionesITDelMes
        {
            get
            {
                // If FichasDelMes is null, the field stays null and the same null is returned on
                // every call.
                if (variacionesITDelMes == null)
                {
                    var fechaInicio = new DateTime(FechaInicio.Year, FechaInicio.Month, 1);
                    var fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
                    if (FichasDelMes != null)
                    {

                        // Each variation's own month and year, not the contract dates, decide
                        // whether it belongs to this payslip month.
                        var variaciones = FichasDelMes.SelectMany(x => x.Variaciones).ToList();

                        if (variaciones != null)
                        {
                            variacionesITDelMes = variaciones.OfType<VariacionPeriodoIT>().ToList();

                            if (variacionesITDelMes != null)
                            {
                                // The result is ordered by leave date, so callers see the periods
                                // in time order.
                                variacionesITDelMes = variacionesITDelMes.Where(x => x.Mes == FechaInicio.Month && x.Anyo == FechaInicio.Year).OrderBy(x => x.FechaBaja).ToList();

                            }
                        }
                    }
                }
                return variacionesITDelMes;
            }
        }

        /// <summary>
        /// Obtiene todas las Fichas existentes en el ejercicio de la Nomina
        /// Para obtener dichas fichas se tiene en cuenta que la Ficha en el ejercicio tenga vigente el contrato (Fecha Baja > Comienzo del ejercicio o Fecha Baja = null y Fecha alta <= fin de ejercicio )
        /// </summary>
        public IList<Ficha> FichasDelEjercicio
        {
            get
            {
                if (fichasDelEjercicio == null)
                {
                    fichasDelEjercicio = new List<Ficha>();
                    // The period is the whole calendar year of FechaInicio. The filter and
                    // ordering rules are the same as FichasDelMes.
                    var fechaInicio = new DateTime(FechaInicio.Year, 1, 1);
                    var fechaFin = new DateTime(FechaInicio.Year, 12, 31).EndOfDay();
                    if (Trabajador != null && Trabajador.Id != default(int))
                    {
                        fichasDelEjercicio = RepositoryFactory
                            .GetAll<Trabajador>()
                            .Where(t => t.Id == Trabajador.Id)
                            .SelectMany(t => t.Fichas.Where(ficha=>(ficha.DatosContrato.FechaAlta == null || ficha.DatosContrato.FechaAlta.Value <= fechaFin) && (ficha.DatosContrato.FechaBaja==null || ficha.DatosContrato.FechaBaja.Value>=fechaInicio)))
                            .Where(ficha=>ficha.DatosContrato.FechaAlta!=null)
                            .OrderBy(ficha => ficha.DatosContrato.FechaAlta.Value).ThenBy(ficha=>ficha.DatosContrato.FechaBaja)
                            .ToList();
                    }
                }
                return fichasDelEjercicio;
            }
        }

        /// <summary>
        /// Obtiene  las variaciones de EmpleadoAtipico con tipo ER para el mes de la Nomina
        /// </summary>
        public IList<VariacionDiaYHora> VariacionesEREDelMes
        {
            get
            {
                // Only day-and-hour variations of the ERE type are kept, and only when at least
                // one day has a quantity of 100 or less.
                if (variacionesEREDelMes == null)
                {
                    if (FichasDelMes != null)
                    {
                        //Aqui se añaden solo las variaciones cuyo origen es el EmpleadoAtipico, por defecto las variaciones ER vienen generadas a 100% para Nominas
                        //pero la importancia de esta variacion es unicamente el valor de las variaciones, que indican los dias y horas en los que no trabaja el EmpledoAtipico
                        //esta informacion es utilizada en CalculoIT
                        var variaciones = FichasDelMes.SelectMany(x => x.Variaciones).ToList().Where(x => x.Mes == FechaInicio.Month && x.Anyo == FechaInicio.Year).ToList();
                        if (variaciones != null)
                        {
                            variacionesEREDelMes = variaciones.OfType<VariacionDiaYHora>().ToList();
                            if (variacionesEREDelMes != null)
                                variacionesEREDelMes = variacionesEREDelMes.Where(x => x.Tipo==TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).ToList();
                            if (variacionesEREDelMes != null)
                                variacionesEREDelMes = variacionesEREDelMes.Where(x => x.Dias.Where(y=>y.Cantidad<=100).Count() > 0).ToList();
                        }
                    }
                }
                return variacionesEREDelMes;
            }
        }

        /// <summary>
        /// Obtiene las Nominas del trabajador en el mes
        /// Se utiliza en el calculo de PPPE ya que con respecto a la vigente nomina sólo se busca 1 nómina anterior
        /// es decir en PPPE NO existe la posibilidad de buscar en el mes anterior si no es asi en los calculos de CCPPE y CPPPE
        /// si que existe y buscan en los meses anteriores, porque la busqueda puede extenderse a tantos meses como necesiten
        /// </summary>
        public IList<Nomina> NominasDelMes
        {
            get
            {
                // The payslips are cached on first access. The range is the whole calendar month
                // of FechaInicio.
                if (nominasDelMes == null)
                {
                    var fechaInicio = new DateTime(FechaInicio.Year, FechaInicio.Month, 1);
                    var fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
                    nominasDelMes = RepositoryFactory.GetAllMatching(NominaSpecification.GetNominasByDateAndTrabajador(Trabajador, fechaInicio, fechaFin)).ToList();
                }

                return nominasDelMes;
            }
        }

        /// <summary>
        ///  Salario bruto sobre el que se aplica el tipo de IRPF
        ///  Normalmente suele ser igual a la BCC normalizada 
        /// </summary>
        public decimal SalarioBrutoAplicadoIRPF { get; protected set; }

        /// <summary>
        /// Suma de los Conceptos CC del trabajador que contienen el codigo CC de Otro y que en si suponen
        /// una minoracion a a base de tributacion del impuesto de la renta
        /// </summary>
        public decimal ImporteConceptosCC { get; internal set; }

        public decimal ImporteIrpf { get; protected set; }

        /// <summary>
        /// Base Exenta de Irpf por Aportaciones al Fondo de Pensiones    
        /// Esta importe debe de ascender como máximo hasta 8.333,33 euros.u 8081,22 en el caso del Regimen del Mar 
        /// y el exceso se deberá de sumar a BaseIRPF 
        /// Así pues parte de lo aportado a la empresa entra en esta variable y parte en BaseExenta y BaseExentaAportacionesFondoPensiones 
        /// Importe Irpf Exento por Aportaciones al Fondo de Pensiones. Necesario para obtener la Base de Exenta
        /// El irpf en metalico se calcula con los importes metalicos , pero  por otro lado está la parte en especie sobre la que se calcula el irpf en especie
        ///  Suma de Lo que entra en la Base Irpf y lo que entra en la Base Especie
        /// </summary>
        public decimal ImporteIrpfExcentaAportacionesFondoPensiones 
        {
            // Sum of the exempt pension-contribution base in cash and the exempt base in kind.
            get { return BaseExentaIRPFAportacionesFondoPensiones + BaseExentaIRPFEnEspecieAportacionesFondoPensiones; }
        }

        /// <summary>
        /// Lo que entra en la Base Irpf 
        /// </summary>
        public decimal BaseExentaIRPFAportacionesFondoPensiones { get; private set; }

        /// <summary>
        /// Importe Irpf Exento en especie por Aportaciones al Fondo de Pensiones. Necesario para obtener la Base de Exenta
        /// </summary>
        public decimal ImporteIrpfEspecie { get; protected set; }


        public decimal BaseExentaIRPFEnEspecieAportacionesFondoPensiones { get; set; }
        //PNA si se le indica Bruto = True tambien se incluye el importe exento
        //PN si Bruto = True tambien se incluye el importe exento. Total Pernoctación exento en España en metalico y especie (Bruto=True)
        public decimal ImporteExentoPernoctacionEspanya { get; set; }

        // PNSPA -   Total No pernoctación exento en España con origen en Actualizacion de Lineas en metalico y especie.
        public decimal ImporteExentoNoPernoctacionEspanya { get; set; }
        //   PX si Bruto = True tambien se incluye el importe exento, Total Pernoctación exento en el extranjero. Sumatorio de los importes de las líneas de la nómina de devengo de percepciones en metálico y en especie
        public decimal ImporteExentoPernoctacionExtranjero { get; set; }

        //   PNSPEA   Total No pernoctación exento en el extranjero. Sumatorio de los importes de las líneas de la nómina de devengo de percepciones en metálico y en especie
        public decimal ImporteExentoNoPernoctacionExtranjero { get; set; }
        //   ilidad España Total Pernoctación no exento en España en metalico y especie (Bruto=True) PNonxia
        public decimal ImporteNoExentoPernoctacionEspanya { get; set; }

        //   Total no Pernoctación no exento en España en metalico y especie (Bruto=True) PNonxia (con origen en Actualizacion de Lineas)
        public decimal ImporteNoExentoNoPernoctacionEspanya { get; set; }

        //   Importe Px        Tiempo desde Salida()        Pernoceta en el extranjero y no se desplaza      PNonx		
        public decimal ImporteNoExentoPernoctacionExtranjero { get; set; }

        //  Total no Pernoctación no exento en España en metalico y especie. (con origen en Actualizacion de Lineas) PNonxia
        public decimal ImporteNoExentoNoPernoctacionExtranjero { get; set; }

        // PK- Total de los Importes exentos de Kilometraje, solamente metálico. Sumatorio de los importes de las líneas con Código Influencia en Base IRPF = "K"
        public decimal ImporteExentoKilometraje { get; set; }

        // PKS- Total de los Importes exentos de Kilometraje, solamente metálico. Sumatorio de los importes de las líneas con Código Influencia en Base IRPF = "KS"
        public decimal ImporteNoExentoKilometraje { get; set; }

        /// <summary>
        /// Metalico base empresa <<reduzion SEA>>
        /// </summary>
        public decimal ImporteReduccionSEA
        {
            get {
                var importe = 0m;
                // The cast is only reached when EsCalculoNominaRegimenAgrario is true, and it is
                // evaluated with && after that check. Any other calculation returns 0.
                if (EsCalculoNominaRegimenAgrario && (this as CalculoNominaRegimenAgrario).AplicaReduccion)
                {
                    // Takes the first bonus with code 654. If there is none, the amount stays 0.
                    var conceptoSEA = Nomina.Bonificaciones.Where(x => x.Codigo == 654).FirstOrDefault();
                    if (conceptoSEA != null)
                    {
                        importe = conceptoSEA.Importe;
                    }
                }
                return importe;
            }
        }

        /// <summary>
        /// Metalico base empresa <<reduzion SEA Incapacidad temporal>>
        /// </summary>
        public decimal ImporteReduccionSEAIT
        {
            get
            {
                var importe = 0m;
                if (EsCalculoNominaRegimenAgrario && (this as CalculoNominaRegimenAgrario).AplicaReduccion)
                {
                    // Same as the SEA reduction, but reads the bonus with code 657.
                    var conceptoSEAIncapacidadTemporal = Nomina.Bonificaciones.Where(x => x.Codigo == 657).FirstOrDefault();
                    if (conceptoSEAIncapacidadTemporal != null)
                    {
                        importe = conceptoSEAIncapacidadTemporal.Importe;
                    }
                }
                return importe;
            }
        }

        /// <summary>
        /// Numero de dias teóricos que se han de cotizar 
        /// </summary>
        public decimal CoeficienteDiasCotizacion
        { 
            get
            {
                // The coefficient only exists for a general-regime calculation under the fruit,
                // vegetable and canning special system. Any other calculation throws at the end
                // instead of returning a value.
                if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales && this is CalculoNominaRegimenGeneral)
                {
                    var calculoRegimenGeneral = this as CalculoNominaRegimenGeneral;
                    if (calculoRegimenGeneral!=null)
                    {

                        // Daily hours must be set, because the weekly/daily ratio below decides
                        // between the Monday-to-Saturday and Monday-to-Friday coefficients.
                        if (!calculoRegimenGeneral.Ficha.DatosContrato.HorasTrabajoDia.HasValue)
                            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("HorasTrabajoDiaSinValor"));

                        //Trabaja de lunes a sabado si su jornada se divide entre  la media hora supera o igual a 6 dias
                        if (Ficha.DatosContrato.HorasTrabajoSemana.HasValue && Ficha.DatosContrato.HorasTrabajoDia.HasValue && Ficha.DatosContrato.HorasTrabajoSemana.Value / Ficha.DatosContrato.HorasTrabajoDia.Value >= 6)
                        {
                            // A missing coefficient for the chosen week pattern throws instead of
                            // falling back to the other one.
                            if (calculoRegimenGeneral.BasesCotizacion.CoeficienteCotizacionLunesSabado.HasValue)
                                return calculoRegimenGeneral.BasesCotizacion.CoeficienteCotizacionLunesSabado.Value;
                            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoValorCoeficienteCotizacionLSFrutasHortalizasVegetales"));
                        }
                        else
                        {
                            //Trabaja de lunes a viernes
                            if (calculoRegimenGeneral.BasesCotizacion.CoeficienteCotizacionLunesViernes.HasValue)
                                return calculoRegimenGeneral.BasesCotizacion.CoeficienteCotizacionLunesViernes.Value;
                            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoValorCoeficienteCotizacionLVFrutasHortalizasVegetales"));
                        }
                    }
                }
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoNoRegimenGeneralFrutasHortalizasVegetales"));
            }
        }


        /// <summary>
        /// Indica si se han calculado las Bases de cotizacion
        /// Todos los calculos dependen de las bases de cotizacion
        /// Al hacer CalcularBases el Polimorfismo en C# hace que se haga la llamda a la sobrecarga de esta funcion en funcion del tipo del CalculoNomina
        /// </summary>
        internal bool BasesCalculadas { get; set; }

        /// <summary>
        /// Contingencias Comunes
        /// </summary>
        public decimal BC { get; protected set; }

        /// <summary>
        /// Contingencias Profesionales
        /// </summary>
        public decimal BCCPPE { get; protected set; }

        /// <summary>
        /// Contingencias Profesionales 
        /// BCCPPE - PP - BCCPPNRG  (Solo aplica en el regimen del Mar e incluye las Prestamos pendientes de Normalizar)
        /// </summary>
        public decimal BCPPPE { get; protected set; }

        /// <summary>
        /// BCCIncapacidadTemporalPorPPE
        /// </summary>
        public decimal BCCITPPE { get; set; }


        /// <summary>
        /// Base de CCPPE de la Nomina  en la que se han restado los Dias de Huelga y los Dias de Permiso no Retribuido
        /// Normally there will be 30 days per month at the social security level, 
        /// although there are cases that this amount will be different, as for example: certain contracts for work and services,
        /// some hunting contracts or beekeeping, people employed in private domestic service for four hours per day, tourist guides
        /// For effects of affiliation and liquidation and recognition of rights to the Social Security, see that the month has a single period of thirty calendar days
        /// significa que si se ha calculado la CCPPE para toda la Nomina los dias de ED y PNR  estaran incluidos en esta base y se deberan de restar para hacer el calculo final de la CCPPE
        /// </summary>
        public decimal BCCPPENormalizada
        {
            get
            {
                // The CCPPE base is only recomputed when the days-in-alta base reaches the monthly
                // ceiling MaximoMesCalculadoCC. Below it, BCCPPE is returned unchanged.
                if (BCCDiasAlta >= MaximoMesCalculadoCC)
                {
                    //La BC que entra en la comparacion es  BC = BCCPPE  -  BCNormalizada - BC de incapacidad temporal con Supl < 100% 
                    //En CCPP se ha de tener en cuenta la Incapacidad temporal, es decir si la BC inicial calculada en CCPPE tiene una IT de complemento que no cuenta en la cotizacion por CCPP
                    //En este caso lo que se hace es restar y dejar la base a la que si se le aplicará el porcentaje de CCPP 
                    //Nota Importante 
                    // para que esta circunstacia pueda darse se ha tenido que dejar la IT por enfermedad comun siempre pagada por la empresa y no contar como IT a efecto de seguridad social
                    //es decir en Situacion especial = A (No situación especial)
                    decimal totalBCCPPEMenosNormalizada = NormalizarBCC(BCC - BCCPPE, false) - ImporteCotizadoBaseMinimaCC - BCCDiasEre;
                    // When there is no sick-leave calculation, no sick-leave base is subtracted,
                    // so the difference keeps every day of the month.
                    if (CalculoPrestacionesIT != null)
                        totalBCCPPEMenosNormalizada = totalBCCPPEMenosNormalizada - CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;


                    // Over the monthly maximum, the result is the days-in-alta base minus whatever
                    // part of BCC is not CCPPE: BCC minus BCCPPE, normalized, less the
                    // minimum-base amount, the ERE days and all sick-leave days. For example, with
                    // BCCDiasAlta 4000, BCC 4200, BCCPPE 3900, a normalized 300, minimum base 0,
                    // ERE 0 and sick leave 100, the difference is 200 and the result is 3800.
                    return (BCCDiasAlta - totalBCCPPEMenosNormalizada);
                }
                else
                {
                    return BCCPPE;
                }

            }
        }

        /// <summary>
        /// Base de CCPPE de la Nomina  sin tener en cuenta la IT CAT y IT con Situacion Especial 5 (Pagada por el INSS) en la que se han restado los Dias de Huelga y los Dias de Permiso no Retribuido
        /// Si una vez aplicado a la base normalizada un % del 20% por Enf Comun la BC de CCPPE queda menor que 0 queiere decir que todas las bases son de ENF_COMUNAnteriores y se pone a 0
        /// </summary>
        public decimal BCCSinPPE
        {
            get
            {
                // A normalized CCPPE base of zero or less means nothing of the month goes through
                // CCPPE, and the result is zero rather than the full days-in-alta base.
                if (BCCPPENormalizada > decimal.Zero)
                {
                    // Whatever part of the days-in-alta base is not normalized CCPPE. For example,
                    // a days-in-alta base of 4000 with 3800 normalized gives 200.
                    return BCCDiasAlta - BCCPPENormalizada;
                }

                return decimal.Zero;
            }
        }

        /// <summary>
        /// Bases de cotizacion a la Seguridad social contingencias comunes
        /// </summary>
        public decimal BCC { get; protected set; }

        /// <summary>
        /// Bases de cotizacion comunes normalizadad 
        /// Las bases de cotizacion comunes normalizadad son las BCC - ExceB en el caso de MaximoMesCalculadoCC = 30 menos el excedente
        /// Si no coinciden los meses se deja la BCC con los dias de diferencia
        /// </summary>
        public decimal BCCNormalizada { get; protected set; }

        /// <summary>
        /// Excedente de cotizacion por encima 39.270 Euros
        /// En el tramo 3 el porcentaje a aplicar es del 17.35128
        /// en el resto en total el 4.70128 todo a cargo de la empresa 
        /// </summary>
        public decimal ExcesoBCCTramo1 { get; protected set; }

        public decimal ExcesoBCCTramo2 { get; protected set; }

        public decimal ExcesoBCCTramo3 { get; protected set; }

        public decimal ExcesoBCCVacacionesTramo1 { get; set; }

        public decimal ExcesoBCCVacacionesTramo2 { get; set; }

        public decimal ExcesoBCCVacacionesTramo3 { get; set; }

        /// <summary>
        /// Bases de cotizacion comunes normalizadad más BCC de incapacidad temporal por Acc Lab 
        /// y Enf comun y la Incapactidad temporal por Enf Comun en situación especial
        /// Esta BC es la que interviene en el calculo de los ElementosCotizacion y es la que ser usa de cara
        /// a la tesoreria de la seguridad social, según esta propiedad se trabaja con la adicion de dias
        /// </summary>
        public virtual decimal BCCDiasAlta
        {
            get
            {
                // Bases de cotizacion comunes normalizadad    
                var totalBCC = BCCNormalizada;
                if (TieneIncapacidadTemporal)
                {
                    totalBCC -= CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }
                //BCC mayor que BaseMinimaCC sin incluir IT 
                totalBCC = totalBCC - ImporteCotizadoBaseMinimaCC - BCCDiasEre;

                return (totalBCC);
            }
        }

        /// <summary>
        /// Base de Contingencias Profesionales normalizada
        /// Se utiliza en el calculo de Autonomos
        /// </summary>
        public virtual decimal BCPDiasAlta
        {
            get
            {
                var totalBCP = BCPNormalizada;

                if (TieneIncapacidadTemporal)
                {
                    // The professional-contingency sick-leave base is used here, not the
                    // common-contingency one.
                    totalBCP -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                //BCC mayor que BaseMinimaCC sin incluir IT
                totalBCP = totalBCP - ImporteCotizadoBaseMinimaCP - BCPDiasEre;

                return totalBCP;
            }
        }


        public virtual decimal BaseDesempleoDiasAlta
        {
            get
            {
                var totalBaseDesempleo = BaseDesempleoNormalizada;
                if (TieneIncapacidadTemporal)
                {
                    // Unemployment, FOGASA and vocational-training bases subtract the
                    // professional-contingency sick-leave and ERE figures, the same as
                    // BCPDiasAlta. They start from their own normalized base.
                    totalBaseDesempleo -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                totalBaseDesempleo = totalBaseDesempleo - ImporteCotizadoBaseMinimaCP - BCPDiasEre;

                return totalBaseDesempleo;
            }
        }

        public virtual decimal BaseFogasaDiasAlta
        {
            get
            {
                var totalBaseFogasa = BaseFogasaNormalizada;
                if (TieneIncapacidadTemporal)
                {
                    totalBaseFogasa -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                //BCC mayor que BaseMinimaCC sin incluir IT
                totalBaseFogasa = totalBaseFogasa - ImporteCotizadoBaseMinimaCP - BCPDiasEre;

                return totalBaseFogasa;
            }
        }

        public virtual decimal BaseFormacionProfesionalDiasAlta
        {
            get
            {
                var totalBaseFormacionProfesional = BaseFormacionProfesionalNormalizada;
                if (TieneIncapacidadTemporal)
                {
                    totalBaseFormacionProfesional -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                //BCC mayor que BaseMinimaCC sin incluir IT
                totalBaseFormacionProfesional = totalBaseFormacionProfesional - ImporteCotizadoBaseMinimaCP - BCPDiasEre;

                return totalBaseFormacionProfesional;
            }
        }

        /// <summary>
        /// El importe total de la BCC es la que resulta de la suma de lo Devengado 
        /// Despues de restar  los dias de ExpedienteDiferencia, DescuentoHuelga, PermisosNoRetribuidos, EnfermedadComun, EnfermedadComun SituacionEspecial, AccidenteNoLaboral SituacionEspecial, DescuentoEnfCuandoAnteriorATrabajar
        /// Mas los dias computables que le quedan de IT por AccLab, mas los dias computables que le quedan de IT por EnfComun, mas los dias computables que le queda de IT por EnfComun con complemento del 75% (SituaciónEspecial CAT de Marzo de 2011)
        /// </summary>
        public virtual decimal BCCTotal
        {
            get
            {
                //Es lo mismo que BCC mas BCCITPPE. Lo que ocurre es que si estamos haciendo la RLC de un Autonomo a pesar de tener ITPPE no se hace la suma por los
                //topes del colectivo
                if (CalculoPrestacionesIT != null)
                {
                    // The sick-leave base added here counts only the days in alta, unlike
                    // BCCDiasAlta, which subtracts the sick-leave base for all days.
                    var bccTotalSinTope = BCCNormalizada + CalculoPrestacionesIT.BCCIncapacidadTemporalPorDiasEnAlta;
                    //Aplicamos el tope de máximo de la RGT en caso de que exista
                    if (LimiteGrupoTarifa != null && bccTotalSinTope > LimiteGrupoTarifa.MaximoMes.Safe())
                    {
                        bccTotalSinTope = LimiteGrupoTarifa.MaximoMes.Safe();
                    }

                    return bccTotalSinTope;
                }
                // With no sick-leave calculation, the total is just the normalized base, with no
                // cap applied.
                return BCCNormalizada;                
            }
        }

        /// <summary>
        /// Base de Contingencias Comunes del TRABAJADOR . No la de la empresa 
        /// </summary>
        public virtual decimal BCCTrabajador
        {
            // The worker's share leaves out the ERE days and the minimum base for unpaid leave,
            // but it does not subtract sick leave.
            get { return BCCNormalizada - BCCDiasEre - ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC; }
        }

        /// <summary>
        /// Base de Contingencias Profesionales del TRABAJADOR . No la de la empresa 
        /// </summary>
        public virtual decimal BCPTrabajador
        {
            get { return BCPNormalizada - BCPDiasEre -ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP; }
        }


        /// <summary>
        /// No contiene sino la resta de los importes de las bases a las que no afectan los diferentes dias no trabajados y los
        /// permisos no retribuidos
        /// </summary>
        public virtual decimal BaseDesempleo
        {
            // Same deductions as BCPTrabajador, applied to the unemployment base.
            get { return BaseDesempleoNormalizada - BCPDiasEre - ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP; }
        }

        public virtual decimal BaseFormacionProfesional
        {
            get { return BaseFormacionProfesionalNormalizada - BCPDiasEre - ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP; }
        }

        public virtual decimal BaseFogasa
        {
            get { return BaseFogasaNormalizada - BCPDiasEre - ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP; }
        }

        public virtual decimal BaseDesempleoNormalizada { get; set; }

        public virtual decimal BaseFormacionProfesionalNormalizada { get; set; }

        public virtual decimal BaseFogasaNormalizada { get; set; }


        /// <summary>
        /// Aportacion de la empresa de las Horas Extra incluidas en BCC (Horas extra no compensadas en el colectivo del mar)
        /// </summary>
        public decimal BaseHorasExtra
        {
            // Sum of the structural and the normal overtime bases.
            get { return BaseHorasExtraEstructurales+BaseHorasExtraNormales;}
        }

        /// <summary>
        /// Aportacion de la empresa a las contingencias comunes de las Horas extra normales
        /// Este importe se guarda como informativo, se calcula dentro del doc 69 y se imprime en esa pantalla, está a 0 en el resto
        /// </summary>
        public decimal BaseHorasExtraNormales { get; private set; }

        /// <summary>
        /// Aportacion de la empresa a las contingencias comunes de las Horas Extra Estructurales
        /// Este importe se guarda como informativo, se calcula dentro del doc 69 y se imprime en esa pantalla, está a 0 en el resto
        /// </summary>
        public decimal BaseHorasExtraEstructurales { get; private set; }



        /// <summary>
        /// Importe a pagar de bases complementarias
        /// En el caso del Regimen de Régimen General slo se incluyen los Conceptos No Retributivos (ClaveCalculo=NoRetributivo) 
        /// y los Retributivos (ClaveCalculo=Retribuido)
        /// En el caso del Sistema Especial de Frutas y Hortalizas sólo se incluyen los Conceptos No Retributivos (ClaveCalculo=NoRetributivo) 
        /// y los Retributivos (ClaveCalculo=Retribuido)
        /// </summary>
        public decimal BaseHorasComplementarias
        {
            get
            {
                // Only salary items with calculation key L, LF or LFN are added up, using their
                // accrued amount. With no payslip or no item list, the result is zero.
                if (Nomina != null && Nomina.ConceptosSalariales != null)
                    return Nomina.ConceptosSalariales.Where(x => x.ClaveCalculo == ClaveCalculoConceptoSalarial.L || x.ClaveCalculo ==ClaveCalculoConceptoSalarial.LF || x.ClaveCalculo==ClaveCalculoConceptoSalarial.LFN).Sum(x => x.Devengo);

                return decimal.Zero;
            }
        }


        /// <summary>
        /// Bases de cotizacion accidente laboral
        /// </summary>
        public decimal BCCAccidenteLaboral
        {
            //BCC Remuneración correspondiente a periodos asimilados a trabajo por accidente laboral
            //en esta aportación no existe tope máximo ni mínimo de aportación
            get {
                // With no sick-leave calculation, the work-accident base is zero.
                if (CalculoPrestacionesIT == null)
                    return decimal.Zero;
                return CalculoPrestacionesIT.BCCAccidenteLaboral; 
            }
        }

        /// <summary>
        /// Bases de cotizacion accidente laboral que pasa por CCPPE
        /// </summary>
        public decimal BccEnfermedadComunAccidenteNoLaboral
        {
            get
            {
                // With no sick-leave calculation, this base is also zero.
                if (CalculoPrestacionesIT == null)
                    return decimal.Zero;
                return CalculoPrestacionesIT.BCCEnfermedadComunAccidenteNoLaboral;
            }
        }
    }
}
