/*
 * Gathers one IRPF calculation result when the screen is constructed: it stores the given
 * percentage, computes the elapsed time, and asks the worker service for the year's stored
 * calculations of the record. After that it only exposes these values. Accept closes the screen
 * with a true result.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Modales
{
    /// <summary>
    /// The result of a manual IRPF calculation of a worker's record: the withholding percentage,
    /// how long the calculation took, and the calculations stored for the record in that year.
    /// </summary>
    public class ResultadoCalculoIRPFModalViewModel : DXDockingScreen
    {
        public ResultadoCalculoIRPFModalViewModel(decimal porcentaje, ITrabajadorService trabajadorService, DateTime inicio, DateTime fin,
            int ejercicio, FichaDto ficha, TrabajadorDto trabajador)
        {
            Porcentaje = porcentaje;
            // A TimeSpan difference, for example inicio 10:00:00 and fin 10:00:02.5 give 2.5
            // seconds; it is negative if fin precedes inicio.
            Duracion = fin - inicio;
            Ejercicio = ejercicio;
            Trabajador = trabajador;
            Ficha = ficha;
            // Loaded only once, so later calculations don't appear; ficha must be non-null because
            // its Id is read.
            CalculosEjercicio = trabajadorService.GetAllImportesCalculadosIrpfDeFicha(ficha.Id, ejercicio);
            // The title uses the worker's ToString, for example "<worker> - 2024".
            DisplayName = string.Format("{0} - {1}", trabajador, ejercicio);
        }

        public decimal Porcentaje { get; private set; }

        public TimeSpan Duracion { get; private set; }

        public int Ejercicio { get; private set; }

        public TrabajadorDto Trabajador { get; private set; }

        public FichaDto Ficha { get; private set; }

        public IList<DatosCalculoIRPFDto> CalculosEjercicio { get; private set; }

        public void Accept()
        {
            TryClose(true);
        }
    }
}
