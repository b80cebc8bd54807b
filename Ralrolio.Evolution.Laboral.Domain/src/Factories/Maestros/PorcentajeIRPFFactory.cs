/*
 * Builds the IRPF withholding tables. A PorcentajeIRPF header covers a year and starting month and
 * is tied to a Diputacion. Rate lines cover a range of gross annual pay and carry one percentage
 * per number of children, and disability reduction bands carry points per disability level. The
 * parameterless overloads return zero-filled templates with the full set of child or disability
 * rows, ready to be filled in, while the other overloads take the values directly.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    public class PorcentajeIRPFFactory
    {
        public static PorcentajeIRPF CreatePorcentajeIRPF(int anyo, int mes)
        {
            // When no diputacion is given, DiputacionEnum.AL is used.
            return CreatePorcentajeIRPF(anyo, mes, DiputacionEnum.AL);
        }

        public static PorcentajeIRPF CreatePorcentajeIRPF(int anyo, int mes, DiputacionEnum diputacion)
        {
            var porcentaje = new PorcentajeIRPF() { Anyo = anyo, MesInicioAplicacion = mes };
            // The diputacion goes through SetDiputacion rather than an initializer, so whatever
            // that method does with the enum value runs here.
            porcentaje.SetDiputacion(diputacion);
            return porcentaje;
        }

        public static Diputacion CreateDiputacion(DiputacionEnum value)
        {
            return new Diputacion() { Value = value };
        }

        public static LineaPorcentajeIRPF CreateLineaPorcentajeIRPF()
        {
            // Returns a template line with both pay limits at 0 and eleven rows, for 0 through 10
            // children, each at 0%. A caller that needs more children must add rows.
            return CreateLineaPorcentajeIRPF(
                0.0m,
                0.0m,
                new List<PorcentajeIRPFPorNumeroHijos>() { 
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 0, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 1, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 2, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 3, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 4, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 5, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 6, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 7, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 8, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 9, Porcentaje = 0.0m },
                    new PorcentajeIRPFPorNumeroHijos() { NumeroHijos = 10, Porcentaje = 0.0m }
                });
        }

        public static LineaPorcentajeIRPF CreateLineaPorcentajeIRPF(decimal desdeRetribucionBrutaAnual, decimal hastaRetribucionBrutaAnual,
            IList<PorcentajeIRPFPorNumeroHijos> porcentajePorNumeroHijos)
        {
            // Nothing here checks that the lower amount is below the upper one or that the
            // children list is non-null.
            return new LineaPorcentajeIRPF()
            {
                DesdeRetribucionBrutaAnual = desdeRetribucionBrutaAnual,
                HastaRetribucionBrutaAnual = hastaRetribucionBrutaAnual,
                PorcentajePorNumeroHijos = porcentajePorNumeroHijos
            };
        }

        public static PorcentajeIRPFPorNumeroHijos CreatePorcentajePorNumeroHijos(int numeroHijos, decimal porcentaje)
        {
            // Creates a single child-count row, for example to add counts beyond the ten the
            // template provides.
            return new PorcentajeIRPFPorNumeroHijos()
            {
                NumeroHijos = numeroHijos,
                Porcentaje = porcentaje
            };
        }

        public static MinoracionDiscapacitados CreateMinoracionDiscapacitados()
        {
            // Returns a template band with both income limits at 0 and two rows, for 33% and 65%
            // disability, each worth 0 points.
            return CreateMinoracionDiscapacitados(0.0m, 0.0m,
                new List<PuntosMinoracionPorDiscapacidad>() { 
                    new PuntosMinoracionPorDiscapacidad() { PorcentajeDiscapacidad = 33, Puntos = 0 },
                    new PuntosMinoracionPorDiscapacidad() { PorcentajeDiscapacidad = 65, Puntos = 0 }
                });
        }

        public static MinoracionDiscapacitados CreateMinoracionDiscapacitados(decimal desdeRendimientoAnual, 
            decimal hastaRendimientoAnual, IList<PuntosMinoracionPorDiscapacidad> puntosMinoracionPorDiscapacidad)
        {
            // As with the rate lines, the limits and the list are stored without validation.
            return new MinoracionDiscapacitados()
            {
                DesdeRendimientoAnual = desdeRendimientoAnual,
                HastaRendimientoAnual = hastaRendimientoAnual,
                PuntosMinoracionPorPorcentajeDiscapacidad = puntosMinoracionPorDiscapacidad
            };
        }

        public static PuntosMinoracionPorDiscapacidad CreatePuntosMinoracionPorDiscapacidad(int discapacidad, int puntos)
        {
            return new PuntosMinoracionPorDiscapacidad()
            {
                PorcentajeDiscapacidad = discapacidad,
                Puntos = puntos
            };
        }
    }
}
