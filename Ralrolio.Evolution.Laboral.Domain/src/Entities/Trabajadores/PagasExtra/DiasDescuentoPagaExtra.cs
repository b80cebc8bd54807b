/*
 * Records, for one year and month, how many days of each absence kind are to be discounted from an
 * extra payment, and fills those counts from a payroll calculation that has already been
 * generated. WithAnyo and WithMes validate the period, set it and return the same instance so
 * calls can be chained. EstablecerDiasDescontados copies only the day kinds whose discount flag is
 * set on the given PagaExtra and leaves the other counts as they were. For sick leave and work
 * accidents it also splits the days by benefit percentage, using tables built from the
 * calculation's IT variation periods. TotalDiasDescontados adds the decimal counts, and Clone
 * copies every field into a new instance.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra
{
    public class DiasDescuentoPagaExtra : Entity
    {
        protected internal DiasDescuentoPagaExtra()
        {
        }

        public int Anyo { get; set; }
        public int Mes { get; set; }

        /// <summary>
        /// Integer breakdowns of days by benefit percentage. EstablecerDiasDescontados resets and
        /// rebuilds them, and TotalDiasDescontados does not include them.
        /// </summary>
        public int DiasEnfermedadCero { get; set; }
        public int DiasEnfermedadSesenta { get; set; }
        public int DiasEnfermedad75 { get; set; }
        public int DiasAccidente75 { get; set; }

        /// <summary>
        /// Decimal day counts, one per absence kind. Every one except DiasAsuntosPropios is added
        /// into TotalDiasDescontados.
        /// </summary>
        public decimal DiasMaternidadPaternidad { get; set; }
        public decimal DiasRiesgoEmbarazo { get; set; }
        public decimal DiasEnfermedad { get; set; }
        public decimal DiasAccidente { get; set; }
        public decimal DiasAbsentismo { get; set; }
        public decimal DiasHuelga { get; set; }
        public decimal DiasInactividad { get; set; }
        public decimal DiasEre { get; set; }
        public decimal DiasSancion { get; set; }
        public decimal DiasPermisoNoRetribuido { get; set; }
        public decimal DiasAsuntosPropios { get; set; }

        public DiasDescuentoPagaExtra WithAnyo(int anyo)
        {
            // Accepts 1 through 9999. Zero, negative values and 10000 or more throw
            // ArgumentException with a translated message, and Anyo keeps its previous value.
            if(anyo <= 0 || anyo > 9999)
            {
                throw new ArgumentException(ResourceProviderFactory.TranslateLabel("ValidacionAnyo"));
            }

            Anyo = anyo;
            return this;
        }

        public DiasDescuentoPagaExtra WithMes(int mes)
        {
            // Accepts 1 through 12. A value outside that range throws before Mes is assigned.
            if (mes < 1 || mes > 12)
            {
                throw new ArgumentException(ResourceProviderFactory.TranslateLabel("ValidacionMes"));
            }
            
            Mes = mes;
            return this;
        }

        /// <summary>
        /// Returns true when at least one discount flag on pagaExtra is set, and false when nothing
        /// was written. Both guard checks run before any field changes, so a rejected call leaves
        /// the entity as it was.
        /// </summary>
        internal bool EstablecerDiasDescontados(PagaExtra pagaExtra, ICalculoNomina calculo)
        {
            bool establecioDias = false;
            if (calculo == null)
            {
                throw new ArgumentNullException(ResourceProviderFactory.TranslateLabel("CalculoNominaNoNull"));
            }

            if (!calculo.NominaGenerada)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoEstablecerDiasDescontadoSiNominaNoCalculada"));
            }

            // Each flag is handled on its own. Values are overwritten, not added, so calling this
            // twice for the same month keeps the numbers from the latest calculation.
            if (pagaExtra.DescontarAbsentismo)
            {
                DiasAbsentismo = calculo.DiasAbsentismo;
                establecioDias = true;
            }

            if (pagaExtra.DescontarHuelga)
            {
                DiasHuelga = calculo.DiasHuelga;
                establecioDias = true;
            }

            if (pagaExtra.DescontarInactividad)
            {
                DiasInactividad = calculo.DiasInactividad;
                establecioDias = true;
            }

            if (pagaExtra.DescontarEre)
            {
                DiasEre = calculo.DiasEreCotizados;
                establecioDias = true;
            }

            if (pagaExtra.DescontarSancion)
            {
                DiasSancion = calculo.DiasSancion;
                establecioDias = true;
            }

            if (pagaExtra.DescontarPermisoNoRetribuido)
            {
                DiasPermisoNoRetribuido = calculo.DiasPermisoNoRetribuido;
                establecioDias = true;
            }

            if (pagaExtra.DescontarAsuntosPropios)
            {
                DiasAsuntosPropios = calculo.DiasAsuntosPropios;
                establecioDias = true;
            }

            // These four kinds come from methods on calculo that take pagaExtra, not from plain
            // properties.
            if (pagaExtra.DescontarMaternidadPaternidad)
            {
                DiasMaternidadPaternidad = calculo.DiasMaternidadPaternidad(pagaExtra);
                establecioDias = true;
            }

            if(pagaExtra.DescontarRiesgoEmbarazo)
            {
                DiasRiesgoEmbarazo = calculo.DiasRiesgoEmbarazo(pagaExtra);
                establecioDias = true;
            }

            if(pagaExtra.DescontarEnfermedad)
            {
                DiasEnfermedad = calculo.DiasEnfermedadComun(pagaExtra);
                // The breakdowns are zeroed before they are accumulated, so a repeated call does
                // not add onto the earlier totals. If there are no variations, they stay at zero.
                DiasEnfermedadCero = 0;
                DiasEnfermedadSesenta = 0;
                DiasEnfermedad75 = 0;
                if (calculo.Variaciones != null)
                {
                    var periodosIT = calculo.Variaciones.OfType<VariacionPeriodoIT>();
                    if(periodosIT != null)
                    {
                        // Four period types count toward the sick-leave breakdown. Other IT
                        // periods are skipped here, and work accidents are counted in the block
                        // below.
                        var periodosILT = periodosIT.Where(x => x.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || x.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || x.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || x.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39);
                        foreach(var periodo in periodosILT)
                        {
                            // The cast uses as, and its result is then read directly.
                            var tabla = periodo.ObtenerTabla(calculo as CalculoNominaBase, null) as TablaEnfermedadComun;

                            DiasEnfermedadCero += Convert.ToInt32(tabla.DiasAlCeroPorciento);
                            // Sixty-percent days add together the employer-paid part and the
                            // INSS-paid part. For example, 3 employer days plus 12 INSS days adds
                            // 15. Convert.ToInt32 rounds half to even, so 2.5 becomes 2.
                            DiasEnfermedadSesenta += Convert.ToInt32(tabla.DiasAl60PorcientoEmpresa) + Convert.ToInt32(tabla.DiasAl60PorcientoINSS);
                            DiasEnfermedad75 += Convert.ToInt32(tabla.DiasAl75PorcientoINSS);
                        }
                    }
                }
            }
            if (pagaExtra.DescontarAccidente)
            {
                DiasAccidente = calculo.DiasAccidenteLaboral(pagaExtra);
                DiasAccidente75 = 0;
                if (calculo.Variaciones != null)
                {
                    var periodosIT = calculo.Variaciones.OfType<VariacionPeriodoIT>();
                    if(periodosIT != null)
                    {
                        // Only AccidenteLaboral periods are counted. The table is built with a
                        // hard cast, so calculo must be a CalculoNominaBase or an
                        // InvalidCastException is thrown.
                        var periodosAL = periodosIT.Where(x => x.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral);
                        foreach(var periodo in periodosAL)
                        {
                            var tabla = new TablaAccidenteLaboral(periodo, (CalculoNominaBase)calculo, null);

                            DiasAccidente75 += Convert.ToInt32(tabla.DiasAl75Porciento);
                        }
                    }
                }
            }

            return establecioDias;
        }
       
        /// <summary>
        /// Adds ten of the decimal counts. For example, 2 strike days plus 3 sick days gives 5.
        /// DiasAsuntosPropios and the integer breakdowns are not included.
        /// </summary>
        public decimal TotalDiasDescontados
        {
            get
            {
                return DiasEre + DiasHuelga + DiasSancion + DiasPermisoNoRetribuido + DiasAbsentismo + DiasEnfermedad + DiasRiesgoEmbarazo + DiasMaternidadPaternidad + DiasAccidente + DiasInactividad;
            }
        }

        /// <summary>
        /// Builds the copy through the protected constructor and copies the period and all fifteen
        /// day counts.
        /// </summary>
        public DiasDescuentoPagaExtra Clone()
        {
            return new DiasDescuentoPagaExtra()
            {
                Anyo = this.Anyo,
                Mes = this.Mes,

                DiasEnfermedadCero = this.DiasEnfermedadCero,
                DiasEnfermedadSesenta = this.DiasEnfermedadSesenta,
                DiasEnfermedad75 = this.DiasEnfermedad75,
                DiasAccidente75 = this.DiasAccidente75,
                
                DiasMaternidadPaternidad = this.DiasMaternidadPaternidad,
                DiasRiesgoEmbarazo = this.DiasRiesgoEmbarazo,
                DiasEnfermedad = this.DiasEnfermedad,
                DiasAccidente = this.DiasAccidente,
                DiasAbsentismo = this.DiasAbsentismo,
                DiasHuelga = this.DiasHuelga,
                DiasInactividad = this.DiasInactividad,
                DiasEre = this.DiasEre,
                DiasSancion = this.DiasSancion,
                DiasPermisoNoRetribuido = this.DiasPermisoNoRetribuido,
                DiasAsuntosPropios = this.DiasAsuntosPropios
            };
        }
    }
}
