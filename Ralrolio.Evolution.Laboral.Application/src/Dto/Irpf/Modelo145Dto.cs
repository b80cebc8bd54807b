/*
 * Turns a worker's data into a fixed set of numbered slot properties. Each checkbox-style field
 * holds "X" when its condition holds and an empty string when it does not. The constructor copies
 * the identity fields from the worker. It then marks the family situation, the reduced-mobility
 * need and the geographic-mobility date from Ficha.DatosIrpf. Finally it calls
 * RellenarDescendientes and RellenarAscendientes, which walk their collections in enumeration
 * order into numbered slots. Slots left unfilled stay null, so a consumer can tell an absent entry
 * from an unchecked one.
 */
using System;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Irpf
{
    public class Modelo145Dto : PersonaDto
    {
        /// <summary>
        /// Requires trabajador, its Ficha and Ficha.DatosIrpf to be non-null, since each is
        /// dereferenced without checks, and both relative collections are enumerated directly. The
        /// town, center, representative and company properties are not set here and stay null until
        /// assigned.
        /// </summary>
        public Modelo145Dto(TrabajadorDto trabajador)
        {
            this.NifCif = trabajador.NifCif;
            this.Nombre = trabajador.Nombre;
            this.Apellido = trabajador.Apellido;
            this.SegundoApellido = trabajador.SegundoApellido;
            this.FechaNacimiento = trabajador.FechaNacimiento;
            // All three family-situation marks compare the same enum value, so at most one of them
            // gets "X". Any other value leaves all three empty.
            this.SituacionFamiliarOpcion1 = trabajador.Ficha.DatosIrpf.SituacionFamiliar == SituacionFamiliar.SolteroViudoDivorciadoSeparado ? "X" : string.Empty;
            this.SituacionFamiliarOpcion2 = trabajador.Ficha.DatosIrpf.SituacionFamiliar == SituacionFamiliar.CasadoConyugeCargo ? "X" : string.Empty;
            this.SituacionFamiliarOpcion3 = trabajador.Ficha.DatosIrpf.SituacionFamiliar == SituacionFamiliar.CasadoSinConyugeCargo ? "X" : string.Empty;
            this.NecesidadAyudaMovilidadReducida = trabajador.Ficha.DatosIrpf.NecesidadAyudaMovilidadReducida ? "X" : string.Empty;
            this.NifConyuge = trabajador.Ficha.DatosIrpf.NifConyuge;
            // The date is copied only when the mobility flag is set and the employment situation
            // is AeropuertoIngresadoDespuesJunio2012. If either condition is false the field is
            // null, even when a start date is stored.
            this.FechaMovilidadGeografica = trabajador.Ficha.DatosIrpf.MovilidadGeografica && trabajador.Ficha.DatosIrpf.SituacionLaboral == SituacionLaboral.AeropuertoIngresadoDespuesJunio2012 ? trabajador.Ficha.DatosIrpf.InicioMovilidadGeografica : null;

            // Both fillers run after the scalar fields and write disjoint sets of properties, so
            // their order relative to each other does not change the result.
            this.RellenarDescendientes(trabajador);
            this.RellenarAscendientes(trabajador);
        }

        /// <summary>
        /// Leaves every property at its default, which is null for the strings and nullable values,
        /// with no slots filled.
        /// </summary>
        public Modelo145Dto()
        {
        }

        public DateTime? FechaNacimiento { get; set; }

        public string SituacionFamiliarOpcion1 { get; set; }

        public string SituacionFamiliarOpcion2 { get; set; }

        public string SituacionFamiliarOpcion3 { get; set; }

        public string DiscapacidadOpcion1 { get; set; }

        public string DiscapacidadOpcion2 { get; set; }

        public string NecesidadAyudaMovilidadReducida { get; set; }

        public string NifConyuge { get; set; }

        public DateTime? FechaMovilidadGeografica { get; set; }

        public int? AnyoNacimientoDescendiente1 { get; set; }

        public int? AnyoNacimientoDescendiente2 { get; set; }

        public int? AnyoNacimientoDescendiente3 { get; set; }

        public int? AnyoNacimientoDescendiente4 { get; set; }

        public int? AnyoAdopcionAcogimientoDescendiente1 { get; set; }

        public int? AnyoAdopcionAcogimientoDescendiente2 { get; set; }

        public int? AnyoAdopcionAcogimientoDescendiente3 { get; set; }

        public int? AnyoAdopcionAcogimientoDescendiente4 { get; set; }

        public string DiscapacidadOpcion1Descendiente1 { get; set; }

        public string DiscapacidadOpcion1Descendiente2 { get; set; }

        public string DiscapacidadOpcion1Descendiente3 { get; set; }

        public string DiscapacidadOpcion1Descendiente4 { get; set; }

        public string DiscapacidadOpcion2Descendiente1 { get; set; }

        public string DiscapacidadOpcion2Descendiente2 { get; set; }

        public string DiscapacidadOpcion2Descendiente3 { get; set; }

        public string DiscapacidadOpcion2Descendiente4 { get; set; }

        public string DiscapacidadOpcion3Descendiente1 { get; set; }

        public string DiscapacidadOpcion3Descendiente2 { get; set; }

        public string DiscapacidadOpcion3Descendiente3 { get; set; }

        public string DiscapacidadOpcion3Descendiente4 { get; set; }

        public string ComputoHijosDescendiente1 { get; set; }

        public string ComputoHijosDescendiente2 { get; set; }

        public string ComputoHijosDescendiente3 { get; set; }

        public string ComputoHijosDescendiente4 { get; set; }

        public int? AnyoNacimientoAscendiente1 { get; set; }

        public int? AnyoNacimientoAscendiente2 { get; set; }

        public string DiscapacidadOpcion1Ascendiente1 { get; set; }

        public string DiscapacidadOpcion1Ascendiente2 { get; set; }

        public string DiscapacidadOpcion2Ascendiente1 { get; set; }

        public string DiscapacidadOpcion2Ascendiente2 { get; set; }

        public string DiscapacidadOpcion3Ascendiente1 { get; set; }

        public string DiscapacidadOpcion3Ascendiente2 { get; set; }

        public decimal? ConvivenciaDescencientesAscendiente1 { get; set; }

        public decimal? ConvivenciaDescencientesAscendiente2 { get; set; }

        public string AdquisicionRehabilitacionVivienda { get; set; }

        /// <summary>
        /// Computed from the local clock on every read, so two reads can differ and the value is
        /// not the moment the object was built.
        /// </summary>
        public DateTime FechaComunicacion
        {
            get
            {
                return DateTime.Now;
            }
        }

        public string PoblacionTrabajador { get; set; }

        public string PoblacionCentro { get; set; }

        public string RepresentanteCentro { get; set; }

        public string NombreCentro { get; set; }

        public string NombreEmpresa { get; set; }

        /// <summary>
        /// Maps descendants to slots 1 to 4 by enumeration order, using orden as the slot number.
        /// The break in slot 4 drops the fifth and later entries. For example, with two
        /// descendants, slots 1 and 2 receive years and marks, while every slot 3 and 4 property
        /// stays null rather than empty.
        /// </summary>
        private void RellenarDescendientes(TrabajadorDto trabajador)
        {
            int orden = 1;
            foreach (var item in trabajador.Ficha.DatosIrpf.Descendientes)
            {
                if (orden == 1)
                {
                    this.AnyoNacimientoDescendiente1 = item.AnyoNacimiento;
                    this.AnyoAdopcionAcogimientoDescendiente1 = item.AnyoAdopcion;
                    // Options 1 and 2 test the same enum value, so at most one is marked, and a
                    // value outside these two leaves both empty. Option 3 depends only on
                    // MovilidadReducida and can be marked alongside either of them.
                    this.DiscapacidadOpcion1Descendiente1 = item.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion2Descendiente1 = item.SituacionMinusvalia == DiscapacidadEnum.SuperiorIgual65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion3Descendiente1 = item.MovilidadReducida ? "X" : string.Empty;
                    this.ComputoHijosDescendiente1 = item.DescendientePorEntero ? "X" : string.Empty;
                }

                if (orden == 2)
                {
                    this.AnyoNacimientoDescendiente2 = item.AnyoNacimiento;
                    this.AnyoAdopcionAcogimientoDescendiente2 = item.AnyoAdopcion;
                    this.DiscapacidadOpcion1Descendiente2 = item.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion2Descendiente2 = item.SituacionMinusvalia == DiscapacidadEnum.SuperiorIgual65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion3Descendiente2 = item.MovilidadReducida ? "X" : string.Empty;
                    this.ComputoHijosDescendiente2 = item.DescendientePorEntero ? "X" : string.Empty;
                }

                if (orden == 3)
                {
                    this.AnyoNacimientoDescendiente3 = item.AnyoNacimiento;
                    this.AnyoAdopcionAcogimientoDescendiente3 = item.AnyoAdopcion;
                    this.DiscapacidadOpcion1Descendiente3 = item.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion2Descendiente3 = item.SituacionMinusvalia == DiscapacidadEnum.SuperiorIgual65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion3Descendiente3 = item.MovilidadReducida ? "X" : string.Empty;
                    this.ComputoHijosDescendiente3 = item.DescendientePorEntero ? "X" : string.Empty;
                }

                if (orden == 4)
                {
                    this.AnyoNacimientoDescendiente4 = item.AnyoNacimiento;
                    this.AnyoAdopcionAcogimientoDescendiente4 = item.AnyoAdopcion;
                    this.DiscapacidadOpcion1Descendiente4 = item.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion2Descendiente4 = item.SituacionMinusvalia == DiscapacidadEnum.SuperiorIgual65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion3Descendiente4 = item.MovilidadReducida ? "X" : string.Empty;
                    this.ComputoHijosDescendiente4 = item.DescendientePorEntero ? "X" : string.Empty;
                    // Leaves the loop here instead of incrementing, so orden never passes 4 and
                    // later items are never read.
                    break;
                }

                orden += 1;
            }
        }

        /// <summary>
        /// Uses the same slot scheme as RellenarDescendientes but with two slots. A third ascendant
        /// and any later ones are ignored, and with no ascendants every ascendant property stays
        /// null.
        /// </summary>
        private void RellenarAscendientes(TrabajadorDto trabajador)
        {
            int orden = 1;
            foreach (var item in trabajador.Ficha.DatosIrpf.Ascendientes)
            {
                if (orden == 1)
                {
                    this.AnyoNacimientoAscendiente1 = item.AnyoNacimiento;
                    // Ascendants read GradoMinusvalia where descendants read SituacionMinusvalia,
                    // but both are compared with the same two DiscapacidadEnum values.
                    this.DiscapacidadOpcion1Ascendiente1 = item.GradoMinusvalia == DiscapacidadEnum.Superior33Inferior65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion2Ascendiente1 = item.GradoMinusvalia == DiscapacidadEnum.SuperiorIgual65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion3Ascendiente1 = item.MovilidadReducida ? "X" : string.Empty;
                    // A percentage of zero or below becomes null so the field prints blank. For
                    // example, 50 is kept as 50, while 0 yields null.
                    this.ConvivenciaDescencientesAscendiente1 = item.PorcentajeConvivencia > 0 ? item.PorcentajeConvivencia : (decimal?)null;
                }

                if (orden == 2)
                {
                    this.AnyoNacimientoAscendiente2 = item.AnyoNacimiento;
                    this.DiscapacidadOpcion1Ascendiente2 = item.GradoMinusvalia == DiscapacidadEnum.Superior33Inferior65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion2Ascendiente2 = item.GradoMinusvalia == DiscapacidadEnum.SuperiorIgual65 ? "X" : string.Empty;
                    this.DiscapacidadOpcion3Ascendiente2 = item.MovilidadReducida ? "X" : string.Empty;
                    this.ConvivenciaDescencientesAscendiente2 = item.PorcentajeConvivencia > 0 ? item.PorcentajeConvivencia : (decimal?)null;
                    break;
                }

                orden += 1;
            }
        }
    }
}
