/*
 * Plain data holder for one dated span: start and end dates, elapsed years, months and days, a
 * whole-number NumDiasXAnyo, and ImporteTotal with its tributable and non-tributable amounts and
 * day counts. No code here keeps the parts consistent with the total.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class DatosImporteIndemnizacion : Entity
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
        public int Anyos { get; set; }
        public int Meses { get; set; }
        public decimal Dias { get; set; }
        public decimal ImporteTotal { get; set; }
        public decimal ImporteNoTributable { get; set; }
        public decimal ImporteTributable { get; set; }
        public Int32 NumDiasXAnyo { get; set; }
        public decimal DiasTributables { get; set; }
        public decimal DiasNoTributables { get; set; }
    }
}
