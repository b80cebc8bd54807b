using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Helpers
{
    public class AntiguedadHelper
    {
        public AntiguedadHelper(IRepositoryFactory repositoryFactory)
        {
            RepositoryFactory = repositoryFactory;
        }

        public IRepositoryFactory RepositoryFactory { get; set; }

        public ResultadoCalculoAntiguedad CalculateAntiguedad(int idFicha, DateTime fechaInicio, DateTime fechaFin, DatosAntiguedad datosAntiguedad = null)
        {
            // Periods are compared against the first day of the starting month. A payroll from 15
            // March 2024 is compared against 1 March 2024.
            DateTime ultimoPeriodoAplicado = new DateTime(fechaInicio.Year, fechaInicio.Month, 1);
            ResultadoCalculoAntiguedad resultado = new ResultadoCalculoAntiguedad();
            resultado.Aviso = string.Empty;
            Ficha ficha = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == idFicha).FirstOrDefault();
            if (ficha == null)
            {
                resultado.Aviso = "Ficha no válida";
                return resultado;
            }

            DateTime? fechaAntiguedad = ficha.DatosContrato.FechaAntiguedad;
            // Code 3 identifies the seniority pay item in both the collective agreement list and
            // the employee's list. If the agreement has none, csAntiguedad is null.
            ConceptoSalarial csAntiguedad = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(c => { return c.Codigo == 3; }).FirstOrDefault();
            ConceptoSalarialTrabajador conceptoTrabajadorAntiguedad = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(c => { return c.ConceptoSalarialMaestro.Codigo == 3; }).FirstOrDefault();
            // When the employee has no seniority item yet, a temporary one with a zero amount is
            // created. It is used only to fill early results and is not attached to the record
            // here.
            if (conceptoTrabajadorAntiguedad == null)
            {
                conceptoTrabajadorAntiguedad = TrabajadorFactory.CreateConceptoSalarialTrabajador();
                conceptoTrabajadorAntiguedad.ConceptoSalarialMaestro = csAntiguedad;
                conceptoTrabajadorAntiguedad.ImporteInformado = 0;
                conceptoTrabajadorAntiguedad.ImporteReducido = 0;
            }

            // Buscamos la antigüedad en primer lugar del trabajador
            DatosAntiguedad lineasAntiguedad = ficha.DatosAntiguedad;
            // The order of precedence is: the explicit parameter first, then the employee's own
            // seniority data, then the agreement category's data.
            if (lineasAntiguedad == null)
            {
                // Como no tiene líneas informadas en el personal del trabajador
                // buscamos en la categoría de los datos de la ficha
                lineasAntiguedad = ficha.DatosIdentificacion == null || ficha.DatosIdentificacion.CategoriaConvenio == null ? null : ficha.DatosIdentificacion.CategoriaConvenio.DatosAntiguedad;
            }
            // Si nos pasan unos datos de antigüedad como parámetro, estos tiene prioridad
            if (datosAntiguedad != null)
            {
                lineasAntiguedad = datosAntiguedad;
            }

            resultado.Aviso = HayQueCalcularAntiguedad(lineasAntiguedad, fechaAntiguedad, ultimoPeriodoAplicado);
            // When any warning is returned, the result keeps the employee's entered amount and
            // key, and the key falls back to 0 when it is unset.
            if (!String.IsNullOrEmpty(resultado.Aviso))
            {
                resultado.Importe = conceptoTrabajadorAntiguedad.ImporteInformado;
                resultado.ClaveCalculoConceptoSalarial = (ClaveCalculoConceptoSalarial)(conceptoTrabajadorAntiguedad.ClaveCalculo.HasValue ? (int)conceptoTrabajadorAntiguedad.ClaveCalculo.Value : 0);
                return resultado;
            }

            // A setup with no lines produces no calculation. The stored amount is returned, with a
            // warning.
            if (lineasAntiguedad.Lineas.Count == 0)
            {
                resultado.Aviso = "Sin líneas de cálculo relevantes";
                resultado.Importe = conceptoTrabajadorAntiguedad.ImporteInformado;
                resultado.ClaveCalculoConceptoSalarial = (ClaveCalculoConceptoSalarial)(conceptoTrabajadorAntiguedad.ClaveCalculo.HasValue ? (int)conceptoTrabajadorAntiguedad.ClaveCalculo.Value : 0);
                return resultado;
            }

            // From this point the amount is rebuilt entirely from the lines and is not added to
            // the stored amount.
            resultado.Importe = 0;

           // Calculamos el calculo de nomina base para poder calcular las percepciones
           CalculoNominaBase calculoNominaBase = GetCalculoNominaBaseSimulado(ficha,fechaInicio, fechaFin);

           bool encontrado = true;

            resultado.ClaveCalculoConceptoSalarial = ClaveCalculoConceptoSalarial.P;

            // Calculamos el primer periodo simulado
            DateTime periodoSimuladoACalcular = AsignarPeriodoProximoInicial(fechaAntiguedad.Value.StartOfDay(), lineasAntiguedad.PeriodoCambioAntiguedad);

            foreach (LineaAntiguedadCategoria linea in lineasAntiguedad.Lineas)
            {
                // Once the simulated period reaches or passes the payroll month, encontrado
                // becomes false and stays false, so every later line is skipped. Lines are
                // therefore read in order, each one continuing from the date where the previous
                // line stopped.
                if (periodoSimuladoACalcular >= ultimoPeriodoAplicado)
                {
                    encontrado = false;
                }

                if (encontrado)
                {
                    bool primeraVez = true;
                    // Aplicamos los periodos de antiguedad en simulado de cada periodo de la linea que se aplica.
                    // Si es una primera vez, sumamos todos los periodos que se aplican hasta alcanzar el último periodo aplicado 
                    for (int contador = 1; (contador <= linea.NumeroPeriodos && periodoSimuladoACalcular < ultimoPeriodoAplicado); )
                    {
                        // Calculamos el próximo periodo a calcular
                        periodoSimuladoACalcular = GetPeriodoProximoACalcular(periodoSimuladoACalcular, linea.TipoPeriodoAntiguedad);

                        // Aplicamos la antigüedad si  in a través de esta iteración de la línea entamos en el periodo simulado del trabajador
                        if (linea.TipoPeriodoAntiguedad.HasValue && periodoSimuladoACalcular <= ultimoPeriodoAplicado)
                        {
                            // Si hay más de una línea de antigüedad y el tipo de cambio es de sustitución, lo que se acumulaba en líneaes anteriores no cuenta
                            if (linea.TipoCambio == TipoCambioCategoria.S && lineasAntiguedad.Lineas.Count > 1 && primeraVez)
                            {
                                resultado.Importe = 0;
                                primeraVez = false;
                            }
                            // Si en las líneas está marcado aplicar cada periodo toda la antigüedad y solamente faltan hasta el último periodo
                            if (linea.Aplicar == AplicarCategoria.T && contador < linea.NumeroPeriodos)
                            {
                                // Sólo aumentamos el contador para tener en cuenta los periodos que se aplican hasta el último
                                contador++;
                            }
                            else
                            {
                                // Si no se cumplen las condiciones anteriores donde incrementamos el contador si asumimos 
                                // el periodo que se aplica en la línea o multiplicamos por el número de periodos del contador en caso de que sea un cambio acumulativo

                                // Creamos un concepto sintético para poder calcular el conjunto de la antigüedad
                                ConceptoSalarialTrabajador cstAntiguedad = ObtenerConceptoSalarialTrabajadorParaCalculoAntiguedad(ficha,csAntiguedad, linea);

                                // Calculamos el calculador del concepto para poder calcular el importe a través del cna
                                IConceptoCalculator conceptoCalculator = ConceptoCalculatorFactory.ObtenerCalculador(cstAntiguedad);
                                // The result key starts as P and only changes when a line uses
                                // another key. The last such line decides it.
                                if (linea.ClaveCalculo != ClaveCalculoConceptoSalarial.P)
                                {
                                    resultado.ClaveCalculoConceptoSalarial = (ClaveCalculoConceptoSalarial)linea.ClaveCalculo;
                                }

                                // Calculamos el importe del concepto sin tener en cuenta las reducciones ya que la antigüedad no se reduce
                                decimal? porRed = ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios;
                                calculoNominaBase.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios = null;
                                decimal importeConcepto = conceptoCalculator.CalcularImporteConceptoPagasFiniquitos(
                                    calculoNominaBase,
                                    dias: null,
                                    finiquito: false,
                                    pagaExtra: false) / 12;
                                calculoNominaBase.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios = porRed;

                                if (linea.Aplicar == AplicarCategoria.T && linea.TipoCambio == TipoCambioCategoria.A)
                                {
                                    // Si aplicamos cada periodo el total y es cambio acumulativo hay que sumar los periodos que se incrementan en el contador
                                    importeConcepto *= contador;
                                }

                                // Cogemos el importe total del concepto que se corresponde al sumatorio de todas las líneas de antigüedad de la categoría
                                // Independiente del tipo de cambio, pasaremos éste importe en realidad cuando no sea un cambio acumulativo
                                // pero nos quedamos con la aproximación para saber si estamos hablando de antigüedad o de otros cálculos
                                resultado.Importe += linea.Importe.Safe();
                                // Only the linked items of the last step applied are kept, because
                                // each step overwrites them.
                                resultado.ConceptosAsociados = cstAntiguedad.ConceptosAsociados;
                                contador++;
                            }
                        }
                    }
                }
            }

            return resultado;
        }

        /// <summary>
        /// Returns the first day of the payroll month in which the first seniority period falls
        /// due, according to the change rule. With no rule, or an unlisted one, it returns
        /// DateTime.MaxValue, and then no line applies.
        /// </summary>
        private DateTime AsignarPeriodoProximoInicial(DateTime? fechaAntiguedad, PeriodoCambioAntiguedad? periodoCambioAntiguedad)
        {
            DateTime periodoACalcularSimuladoInicial = DateTime.MaxValue;
            if (periodoCambioAntiguedad.HasValue)
            {
                switch (periodoCambioAntiguedad.Value)
                {
                    case PeriodoCambioAntiguedad.MesVencimiento:
                        // Como es a mes vencido, el cálculo se produce a principios del siguiente mes al que se alcanza.
                        // En formato de proceso de nómina, el periodo que hay que aplicar es el del mes de inicio del trabajador
                        periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, fechaAntiguedad.Value.Month, 1).StartOfDay();
                        break;
                    case PeriodoCambioAntiguedad.SiguienteMesVencimiento:
                        // Hay que calcularlo a principios del mes en que se aplica el cálculo, el que viene a continuación de la fecha de antigüedad
                        periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, fechaAntiguedad.Value.Month, 1).AddMonths(1).StartOfDay();
                        break;
                    case PeriodoCambioAntiguedad.AnteriorMesVencimiento:
                        // Hay que calcularlo a principios del mes en que se aplica el cálculo, el anterior al de la fecha de antigüedad
                        periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, fechaAntiguedad.Value.Month, 1).AddMonths(-1).StartOfDay();
                        break;
                    case PeriodoCambioAntiguedad.EneroAnyoVencimiento:
                        // Hay que calcularlo a principios del año actual ya que es cuando se aplica a nivel de nómina
                        periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, 1, 1).StartOfDay();
                        break;
                    case PeriodoCambioAntiguedad.EneroAnyoSiguienteVencimientoSiVenceEnSegundoSemestre:
                        // Si la antigüedad vence entre Julio y Diciembre, se aplica en Enero del año que viene
                        if (fechaAntiguedad.Value.Month >= 7 && fechaAntiguedad.Value.Month <= 12)
                            periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, 1, 1).AddYears(1).StartOfDay();
                        // En el resto de situaciones se aplica a principios de Enero
                        else if (fechaAntiguedad.Value.Month >= 1 && fechaAntiguedad.Value.Month <= 6)
                            periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, 1, 1).StartOfDay();
                        break;
                    case PeriodoCambioAntiguedad.InicioSemestreSiVenceEnPrimerOSegundoSemestre:
                        // Rounds down to the start of the half-year: any date from July onwards
                        // gives 1 July, anything earlier gives 1 January.
                        if (fechaAntiguedad.Value.Month >= 1 && fechaAntiguedad.Value.Month <= 6)
                            periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, 1, 1).StartOfDay();
                        else if (fechaAntiguedad.Value.Month >= 7 && fechaAntiguedad.Value.Month <= 12)
                            periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, 7, 1).StartOfDay();
                        break;
                    case PeriodoCambioAntiguedad.SegunQuincenaVencimientoMesVencimientoOMesSiguiente:
                        // Si vence en la primera quincena del mes, se aplica al principio del mes
                        if (fechaAntiguedad.Value.Day >= 1 && fechaAntiguedad.Value.Day <= 15)
                            periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, fechaAntiguedad.Value.Month, 1).StartOfDay();
                        // Si vence en la segunda quincena del mes, se aplica al principio del siguiente mes
                        else if (fechaAntiguedad.Value.Day >= 16 && fechaAntiguedad.Value.Day <= fechaAntiguedad.Value.EndOfMonth().Day)
                            periodoACalcularSimuladoInicial = new DateTime(fechaAntiguedad.Value.Year, fechaAntiguedad.Value.Month, 1).AddMonths(1).StartOfDay();
                        break;
                }
            }

            return periodoACalcularSimuladoInicial;
        }

        private DateTime GetPeriodoProximoACalcular(DateTime periodoACalcularSimulado, TipoPeriodoAntiguedad? tipoPeriodo)
        {
            DateTime periodoACalcular = DateTime.MaxValue;

            // Calculamos el próximo periodo de cálculo según el tipo de periodo que tengamos en la línea de antigüedad
            if (tipoPeriodo.HasValue)
            {
                // The enum's numeric value is used as a number of years. With no type, the result
                // is DateTime.MaxValue, which stops the caller's loop.
                periodoACalcular = periodoACalcularSimulado.AddYears((int)tipoPeriodo.Value);
            }

            return periodoACalcular;
        }

         /// <summary>
         /// Writes the seniority amount onto the employee's item with code 3 and merges in the
         /// linked items. It saves only when guardar is true. A negative amount changes nothing and
         /// returns the current pay data.
         /// </summary>
         public DatosConceptosSalarialesTrabajador SetAntiguedad(int idFicha, decimal nuevaAntiguedad, ClaveCalculoConceptoSalarial clave,IList<ConceptoSalarialTrabajador> conceptosAsociados, bool guardar = true)
        {
            Ficha ficha = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == idFicha).FirstOrDefault();

            if (ficha == null)
            {
                throw new Exception(ResourceProviderFactory.TranslateLabel("FichaNoEncontrada"));
            }

            ConceptoSalarial csAntiguedad = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(c => { return c.Codigo == 3; }).FirstOrDefault();
            ConceptoSalarialTrabajador conceptoAntiguedad = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(c => { return c.ConceptoSalarialMaestro.Codigo == 3; }).FirstOrDefault();
            if (nuevaAntiguedad >= 0)
            {
                // A new item is created only for a positive amount. Zero with no existing item
                // leaves the record as it is.
                if (conceptoAntiguedad == null && nuevaAntiguedad > 0)
                {
                    conceptoAntiguedad = TrabajadorFactory.CreateConceptoSalarialTrabajador();
                    conceptoAntiguedad.ConceptoSalarialMaestro = csAntiguedad;
                }

                if (nuevaAntiguedad > 0)
                {
                    conceptoAntiguedad.ImporteInformado = nuevaAntiguedad;
                    conceptoAntiguedad.ClaveCalculo = clave;
                }
                else if (nuevaAntiguedad == 0 && conceptoAntiguedad != null)
                {
                    // Zero clears both the entered and the reduced amount but keeps the key.
                    conceptoAntiguedad.ImporteInformado = nuevaAntiguedad;
                    conceptoAntiguedad.ImporteReducido = nuevaAntiguedad;
                }

                if (conceptosAsociados != null && conceptoAntiguedad != null)
                {
                    foreach (ConceptoSalarialTrabajador asociado in conceptosAsociados)
                    {
                        // A linked item is added only if the employee already has an item with the
                        // same code. The new copy takes the employee's values and then the
                        // characteristics of the given item.
                        ConceptoSalarialTrabajador cs = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(c => c.ConceptoSalarialMaestro.Codigo == asociado.ConceptoSalarialMaestro.Codigo).FirstOrDefault();
                        if (cs != null)
                        {
                            ConceptoSalarialTrabajador nuevoAsociado = TrabajadorFactory.CreateConceptoSalarialTrabajador(
                                                                            cs.ConceptoSalarialMaestro,
                                                                            cs.ClaveCalculo,
                                                                            cs.ImporteInformado,
                                                                            cs.ImporteReducido,
                                                                            cs.Formula).CopiarCaracteristicas(asociado, false);
                            // Codes are never duplicated among the linked items. An item already
                            // present is left untouched.
                            if (!conceptoAntiguedad.ConceptosAsociados.Any(x => x.ConceptoSalarialMaestro.Codigo == nuevoAsociado.ConceptoSalarialMaestro.Codigo))
                            {
                                conceptoAntiguedad.AddConceptoAsociado(nuevoAsociado);
                            }
                        }
                    }
                }

                if (conceptoAntiguedad != null)
                {
                    // The item is matched by Id, so a newly created item with a default Id could
                    // match an existing one that has the same Id.
                    if (!ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Any(x => x.Id == conceptoAntiguedad.Id))
                    {
                        ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Add(conceptoAntiguedad);
                    }

                    // This must run after the item is attached, so that other items linking to
                    // seniority pick up the new values.
                    AsegurarConceptosSalarialesAsociados(ficha.DatosConceptosSalariales, conceptoAntiguedad);

                    if (guardar)
                    {
                        RepositoryFactory.SaveOrUpdate(ficha.DatosConceptosSalariales);
                    }
                }
            }

            return ficha.DatosConceptosSalariales;
        }

        /// <summary>
        /// Clona los datos de antigüedad de tal forma que podamos trabajar con éstos sin que afecte al original
        /// </summary>
        /// <param name="original">Datos de antigüedad original</param>
        /// <returns>Datos de antigüedad nueva a ser usados y/manipulados sin afectar al original</returns>
        public DatosAntiguedad CloneAntiguedad(DatosAntiguedad original)
        {
            // The lines are fresh objects, but the included agreement items are the same
            // references as in the original.
            DatosAntiguedad nuevo = TrabajadorFactory.CreateDatosAntiguedad();
            if(original != null)
            {
                nuevo.AplicarDeFormaAutomatica = original.AplicarDeFormaAutomatica;
                nuevo.PeriodoCambioAntiguedad = original.PeriodoCambioAntiguedad;
                if(nuevo.Lineas==null)
                {
                    nuevo.Lineas = new List<LineaAntiguedadCategoria>();
                }
                // original.Lineas is read without a null check.
                foreach (var l in original.Lineas)
                {
                    LineaAntiguedadCategoria linea = CategoriaFactory.CreateLineaAntiguedadCategoria();
                    linea.Aplicar = l.Aplicar;
                    linea.ClaveCalculo = l.ClaveCalculo;
                    linea.Importe = l.Importe;
                    linea.NumeroPeriodos = l.NumeroPeriodos;
                    linea.TipoCambio = l.TipoCambio;
                    linea.TipoPeriodoAntiguedad = l.TipoPeriodoAntiguedad;
                    foreach(ConceptoSalarialConvenio con in l.ConceptosIncluidos)
                    {
                        linea.ConceptosIncluidos.Add(con);
                    }
                    nuevo.Lineas.Add(linea);
                }
            }
            return nuevo;
        }

        /// <summary>
        /// Crea un concepto salarial trabajador que agrupa todos los conceptos a tener en cuenta para el cálculo de los importes correspondientes a la antigüedad
        /// Se hace un objeto artificial para poder hacer el cálculo a través de factorías y que se tengan en cuenta otros condicionantes
        /// </summary>
        /// <param name="ficha">Ficha del trabajador en la que estamos trabajando</param>
        /// <param name="csAntiguedad">Concepto salarial antigüedad del convenio</param>
        /// <param name="linea">Línea de antigüedad en base a la cual calcularemos los conceptos y los importes</param>
        /// <returns>Concepto salarial trabajador artificial creado para poder calcular los importes de antigüedad</returns>
        public ConceptoSalarialTrabajador ObtenerConceptoSalarialTrabajadorParaCalculoAntiguedad(Ficha ficha, ConceptoSalarial csAntiguedad, LineaAntiguedadCategoria linea)
        {

            ConceptoSalarialTrabajador cstAntiguedad = TrabajadorFactory.CreateConceptoSalarialTrabajador();
            cstAntiguedad.ConceptoSalarialMaestro = csAntiguedad;
            cstAntiguedad.ClaveCalculo = linea.ClaveCalculo;
            // The synthetic item carries the line's own key and amount. A null amount becomes 0.
            cstAntiguedad.ImporteInformado = linea.Importe.HasValue ? linea.Importe.Value : 0;
            cstAntiguedad.ConceptosAsociados = new List<ConceptoSalarialTrabajador>();

            // Añadimos los conceptos sintéticos para poder calcular el conjunto de la antigüedad
            // El primero de todos es el propio concepto calculado a través de la propia línea de antigüedad con su clave y su importe
            // Para el resto de conceptos que están en la línea, buscamos los conceptos salariales en la ficha del trabajador, los encontramos y los añadimos a calcular
            if (linea.ConceptosIncluidos != null)
            {
                // Included items the employee does not have are skipped without warning.
                foreach (var csc in linea.ConceptosIncluidos)
                {
                    ConceptoSalarialTrabajador cscTrabajador = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(c => c.ConceptoSalarialMaestro.Codigo == csc.Codigo).FirstOrDefault();
                    if (cscTrabajador != null)
                    {
                        cstAntiguedad.AddConceptoAsociado(cscTrabajador);
                    }
                }
            }

            return cstAntiguedad;
        }

        /// <summary>
        /// Calculamos el cálculo de nómina base del trabajador en la ficha seleccionada para poder calcular percepciones que están determinadas a través de
        /// topes máximos o mínimos
        /// </summary>
        /// <param name="ficha">Ficha del trabajador con la que trabajar (en teoría, simulada)</param>
        /// <returns>Cálculo de Nómina base del trabajador simulando en la ficha seleccionada</returns>
        public CalculoNominaBase GetCalculoNominaBaseSimulado(Ficha ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            // Creamos un trabajador artificial basado en los datos de la ficha
            Trabajador trabajadorBase = TrabajadorFactory.CreateTrabajador(
                                        RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.MainCentro.Id == ficha.DatosIdentificacion.CentroTrabajo.Id || e.Centros.Select(c => c.Id).Contains(ficha.DatosIdentificacion.CentroTrabajo.Id)).Select(e => e.Empresa.Id).FirstOrDefault(),
                                        GetCondicionesCalculoTrabajador(),
                                        GetDefaultClavePercepcionIrpf(),
                                        false);
            // The simulated employee holds only this record, so the payroll calculation sees
            // nothing else.
            trabajadorBase.Fichas.Clear();
            trabajadorBase.Fichas.Add(ficha);
            CalculoNominaBase calculoNominaBase = CalculoNominaFactory.CrearCalculoNomina(
                RepositoryFactory,
                new ConceptosCalculadosService(RepositoryFactory),
                trabajadorBase,
                ficha.DatosIdentificacion.CentroTrabajo,
                fechaInicio,
                fechaFin
                );


            return calculoNominaBase;
        }

        /// <summary>
        /// Determinamos si hay que calcular o no las líneas de antiguedad en la ficha seleccionada
        /// </summary>
        /// <param name="datos">CDatos de antigüedad a tener en cuenta en la ficha seleccionada</param>
        /// <param name="fechaAntiguedad">Fecha de antigüedad</param>
        /// <param name="periodoACalcular">Periodo de calculo</param>
        /// <returns>Motivo por el que no se realiza el cálculo, nulo o vacío si se realiza el cálculo</returns>
        public string HayQueCalcularAntiguedad(DatosAntiguedad datos, DateTime? fechaAntiguedad, DateTime periodoACalcular)
        {
            string aviso = string.Empty;

            // La antigüedad no se puede calcular si no la hay
            if (!fechaAntiguedad.HasValue)
            {
                aviso = "Asigne fecha de alta";
                return aviso;
            }

            // The checks run in order and the first missing piece is reported: seniority date,
            // then data, then change rule.
            if (string.IsNullOrEmpty(aviso) && datos == null)
            {
                aviso = "Datos para el cálculo no asignados";
                return aviso;
            }

            if (string.IsNullOrEmpty(aviso))
            {
                if (!datos.PeriodoCambioAntiguedad.HasValue)
                {
                    aviso = "Sin periodo de cambio de antiguedad";
                    return aviso;
                }
            }

            return aviso;
        }

        /// <summary>
        /// Returns true only when the payroll period is a whole number of periods after the
        /// seniority year, no more than numeroPeriodos of them, and the month matches the change
        /// rule. For example, seniority in 2010, an Anual type worth 3, and 2016 give 6 % 3 = 0 and
        /// 6 / 3 = 2 periods.
        /// </summary>
        public bool TocaCambioAntiguedad(DatosAntiguedad datos, DateTime? fechaAntiguedad, DateTime periodoACalcular, int numeroPeriodos, TipoPeriodoAntiguedad tipoPeriodo = TipoPeriodoAntiguedad.Anual)
        {
            // A type of zero or less never triggers a change. fechaAntiguedad and datos must not
            // be null beyond this point.
            if (tipoPeriodo > 0)
            {
                if (periodoACalcular.Year > fechaAntiguedad.Value.Year)
                {
                    if (((periodoACalcular.Year - fechaAntiguedad.Value.Year) % (int)tipoPeriodo) == 0)
                    {
                        if (((periodoACalcular.Year - fechaAntiguedad.Value.Year) / (int)tipoPeriodo) <= numeroPeriodos)
                        {
                            if ((datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.MesVencimiento && periodoACalcular.Month == fechaAntiguedad.Value.Month) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.SiguienteMesVencimiento && periodoACalcular.AddMonths(-1).Month == fechaAntiguedad.Value.Month) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.AnteriorMesVencimiento && periodoACalcular.AddMonths(1).Month == fechaAntiguedad.Value.Month) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.EneroAnyoVencimiento && periodoACalcular.Month == 1) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.EneroAnyoSiguienteVencimientoSiVenceEnSegundoSemestre && periodoACalcular.Month == 1 && fechaAntiguedad.Value.Month < 7) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.EneroAnyoSiguienteVencimientoSiVenceEnSegundoSemestre && periodoACalcular.Month == 1 && (fechaAntiguedad.Value.Month >= 7 && fechaAntiguedad.Value.Year < (periodoACalcular.Year - 1))) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.InicioSemestreSiVenceEnPrimerOSegundoSemestre && (periodoACalcular.Month == 1 && fechaAntiguedad.Value.Month < 7)) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.InicioSemestreSiVenceEnPrimerOSegundoSemestre && (periodoACalcular.Month == 7 && fechaAntiguedad.Value.Month >= 7)) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.SegunQuincenaVencimientoMesVencimientoOMesSiguiente &&
                                    (periodoACalcular.Month == fechaAntiguedad.Value.Month && fechaAntiguedad.Value.Day <= DateTime.DaysInMonth(periodoACalcular.Year, fechaAntiguedad.Value.Month) / 2)) ||
                                (datos.PeriodoCambioAntiguedad == PeriodoCambioAntiguedad.SegunQuincenaVencimientoMesVencimientoOMesSiguiente &&
                                    (periodoACalcular.AddMonths(-1).Month == fechaAntiguedad.Value.Month && fechaAntiguedad.Value.Day > (DateTime.DaysInMonth(periodoACalcular.Year, fechaAntiguedad.Value.Month) / 2)))
                                )
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        private List<CondicionCalculoTrabajador> GetCondicionesCalculoTrabajador()
        {
            NominaHelper helper = new NominaHelper();
            return helper.GetCondicionesCalculoTrabajador(RepositoryFactory);
        }

        private ClavePercepcionIrpf GetDefaultClavePercepcionIrpf()
        {
            return RepositoryFactory.GetSingleMatching<ClavePercepcionIrpf>(TrabajadorSpecification.GetDefaultClavePercepcionIrpf());
        }

        private void AsegurarConceptosSalarialesAsociados(DatosConceptosSalarialesTrabajador datosConceptos, ConceptoSalarialTrabajador conceptoAntiguedad)
        {
            // En caso de que existan las líneas ya calculadas, actualizaremos los importes con el nuevo importe total calculado
            foreach (var csc in datosConceptos.ConceptosSalarialesTrabajador)
            {
                if (csc != null)
                {
                    if (csc.ConceptosAsociados != null && csc.ConceptosAsociados.Count > 0)
                    {
                        // Every item whose linked items include the seniority code takes on the
                        // current seniority values.
                        ConceptoSalarialTrabajador cst = csc.ConceptosAsociados.Where(x => x.ConceptoSalarialMaestro.Codigo == conceptoAntiguedad.ConceptoSalarialMaestro.Codigo).FirstOrDefault();
                        if (cst != null)
                        {
                            cst.CopiarCaracteristicas(conceptoAntiguedad, true);
                        }
                    }
                }
            }
        }
    }
}
