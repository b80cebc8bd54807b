/*
 * Builds worker debt entities (advances, loans and garnishments) by copying the given values into
 * new objects, and creates individual deductions against them. None of the builders validate or
 * transform their arguments; only CrearDescuento derives a value, rounding the amount and stamping
 * the current time.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    public class DeudasFactory
    {
        /// <summary>
        /// importeMaximoAnticipo and importeForzado are stored as given; nothing here relates them
        /// to importeTotal.
        /// </summary>
        public static Anticipo CreateAnticipo(DateTime fechaInicio,
            ConceptoSalarial concepto,
            string descripcion,
            decimal importeTotal,
            bool descontarNomina,
            bool descontarPagaExtra,
            decimal importeMaximoAnticipo,
            Boolean importeForzado)
        {
            return new Anticipo
            {
                FechaInicio = fechaInicio,
                Concepto = concepto,
                Descripcion = descripcion,
                ImporteTotal = importeTotal,
                DescontarNomina = descontarNomina,
                DescontarPagaExtra = descontarPagaExtra,
                ImporteMaximoAnticipo = importeMaximoAnticipo,
                ImporteForzado = importeForzado
            };
        }

        /// <summary>
        /// The argument order differs from CreateEmbargo: here the amount to deduct comes before
        /// the total, so moving positional arguments between the two calls silently swaps the
        /// figures.
        /// </summary>
        public static Prestamo CreatePrestamo(DateTime fechaInicio,
            ConceptoSalarial concepto,
            string descripcion,
            decimal importeAdeducir,
            decimal importeTotal,
            bool descontarNomina,
            bool descontarPagaExtra)
        {
            return new Prestamo
            {
                FechaInicio = fechaInicio,
                Concepto = concepto,
                Descripcion = descripcion,
                ImporteADeducir = importeAdeducir,
                ImporteTotal = importeTotal,
                DescontarNomina = descontarNomina,
                DescontarPagaExtra = descontarPagaExtra
            };
        }

        /// <summary>
        /// Takes importeTotal before importeAdeducir, the opposite of CreatePrestamo, and copies
        /// each of the remaining garnishment details (bank codes, identity, file and reference
        /// strings) straight onto the entity.
        /// </summary>
        public static Embargo CreateEmbargo(DateTime fechaInicio,
            ConceptoSalarial concepto,
            FormaCalculoEmbargoEnum formaCalculo,
            decimal importeTotal,
            decimal importeAdeducir,
            string nombreRazonSocial,
            bool viviendaHabitual,
            int miembrosNucleoFamiliar,
            string codigoIban,
            string codigoSwift,
            string descripcion,
            string dni,
            string expediente,
            bool descontarPagaExtra,
            string referenciaDietas,
            string referenciaSueldos)
        {
            return new Embargo
            {
                FechaInicio = fechaInicio,
                CodigoIBAN = codigoIban,
                CodigoSwift = codigoSwift,
                Concepto = concepto,
                Descripcion = descripcion,
                DNI = dni,
                Expediente = expediente,
                ReferenciaDietas = referenciaDietas,
                ReferenciaSueldos = referenciaSueldos,
                FormaCalculo = formaCalculo,
                ImporteADeducir = importeAdeducir,
                ImporteTotal = importeTotal,
                ViviendaHabitual = viviendaHabitual,
                MiembrosNucleoFamiliar = miembrosNucleoFamiliar,
                NombreRazonSocial = nombreRazonSocial,
                DescontarPagaExtra = descontarPagaExtra
            };
        }

        /// <summary>
        /// The deduction is dated with local DateTime.Now at creation time, and the amount passes
        /// through the Redondear extension before it is stored, so Importe may differ from the raw
        /// argument.
        /// </summary>
        public static DescuentoDeuda CrearDescuento(decimal importe)
        {
            return new DescuentoDeuda { Fecha = DateTime.Now, Importe = importe.Redondear() };
        }
    }
}
