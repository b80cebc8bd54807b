/*
 * Builds collective agreements and their parts with preset values. The generic CreateConvenio<T>
 * is shared by the company agreement and the master agreement. It adds an empty document, six IT
 * guarantees, the summer and Christmas extra payments from CreatePagaExtra, and the code, year,
 * application date and seniority-change period. Each caller then sets its own code, publication
 * date and categories. Two other builders give company agreements without extra payments, or
 * without both extra payments and guarantees.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Empresas
{
    public static class ConvenioFactory
    {
        #region ConvenioMaestro
        /// <summary>
        /// Returns a master agreement with none of the preset values that CreateConvenioMaestro
        /// adds.
        /// </summary>
        public static ConvenioMaestro CreateConvenioEmpty()
        {
            return new ConvenioMaestro();
        }
        #endregion

        #region Convenio Empresa

        /// <summary>
        /// Sets the code to "0" and the year to the current UTC year as text, and gives the
        /// application and publication dates the same UTC now; Categorias is then set to an empty
        /// list.
        /// </summary>
        public static ConvenioEmpresa CreateConvenio(ConceptosPagasGarantias conceptoDos)
        {
            var result = CreateConvenio<ConvenioEmpresa>("0", DateTime.UtcNow.Year.ToString(), DateTime.UtcNow, DateTime.UtcNow, conceptoDos);
            result.Categorias = new List<Categoria>();
            return result;
        }

        public static ConvenioMaestro CreateConvenioMaestro(ConceptosPagasGarantias conceptoDos)
        {
            // Passing null as the publication date makes CreateConvenio<T> skip that step, and
            // Categorias is not set here.
            return CreateConvenio<ConvenioMaestro>(string.Empty, DateTime.UtcNow.Year.ToString(), DateTime.UtcNow, null, conceptoDos);
        }

        /// <summary>
        /// The new() constraint lets one chain build any Convenio subtype, and the chain's result
        /// is cast back to T so the caller gets its concrete type.
        /// </summary>
        private static T CreateConvenio<T>(string codigo, string anyo, DateTime fechaAplicacion, DateTime? fechaPublicacion, ConceptosPagasGarantias conceptoDos) where T : Convenio, new()
        {
            // Summer payment 131 is calculated and paid on 30 June. Christmas payment 132 is
            // calculated on 31 December but paid on 24 December. Both take the year from the local
            // clock, are paid in their own period and are marked non-seizable.
            var result = (T)new T()
                .WithDocumento(new File())
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.AccidenteConHospitalizacion))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.AccidenteSinHospitalizacion))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.EnfermedadConHospitalizacion))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.EnfermedadSinHospitalizacion))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.Maternidad))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.RiesgoEmbarazo))
                .AddPagaExtra(
                     CreatePagaExtra(conceptoDos)
                    .WithCodigo("131")
                    .WithNombre("Paga de Verano")
                    .WithTexto("Paga de Verano")
                    .WithDistribucionPagasExtra(DistribucionPagasExtra.AbonarEnSuPeriodo)
                    .WithFechaCalculo(new DateTime(DateTime.Now.Year, 6, 30))
                    .WithFechaCobro(new DateTime(DateTime.Now.Year, 6, 30))
                    .SetAsInEmbargable()
                    )
                .AddPagaExtra(
                    CreatePagaExtra(conceptoDos)
                    .WithCodigo("132")
                    .WithNombre("Paga de Navidad")
                    .WithTexto("Paga de Navidad")
                    .WithDistribucionPagasExtra(DistribucionPagasExtra.AbonarEnSuPeriodo)
                    .WithFechaCalculo(new DateTime(DateTime.Now.Year, 12, 31))
                    .WithFechaCobro(new DateTime(DateTime.Now.Year, 12, 24))
                    .SetAsInEmbargable()
                    )
                .WithCodigo(codigo)
                .WithAnyo(anyo)
                .WithFechaAplicacion(fechaAplicacion)
                .ChangePeriodoCambioAntiguedad(PeriodoCambioAntiguedad.MesVencimiento);

            // The publication date is written only when one is supplied, and the value that
            // WithFechaPublicacion returns is discarded.
            if (fechaPublicacion.HasValue)
            {
                ((Convenio)result).WithFechaPublicacion(fechaPublicacion.Value);
            }

            return result;
        }
        #endregion

        public static ConvenioEmpresa CreateConvenioWithoutPagasExtra()
        {
            // Adds the same empty document and six IT guarantees as CreateConvenio<T>, but no
            // extra payments, code, year, dates or seniority period; Categorias is set to an empty
            // list.
            var result = (ConvenioEmpresa)new ConvenioEmpresa()
                .WithDocumento(new File())
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.AccidenteConHospitalizacion))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.AccidenteSinHospitalizacion))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.EnfermedadConHospitalizacion))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.EnfermedadSinHospitalizacion))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.Maternidad))
                .AddGarantiaIt(
                    CreateGarantiaIt().WithTipoSituacion(TipoSituacionIt.RiesgoEmbarazo));
            result.Categorias = new List<Categoria>();
            return result;
        }

        public static ConvenioEmpresa CreateConvenioWithoutPagasExtraAndGarantias()
        {
            var result = (ConvenioEmpresa)new ConvenioEmpresa()
                .WithDocumento(new File());
            // GarantiasIt is set to an empty list here instead of being filled.
            result.GarantiasIt = new List<GarantiaIT>();
            result.Categorias = new List<Categoria>();
            return result;
        }

        public static GarantiaIT CreateGarantiaIt()
        {
            // Each guarantee starts with an empty Lineas list, so lines can be added to it at
            // once.
            return new GarantiaIT { Lineas = new List<LineaGarantiaIt>() };
        }

        /// <summary>
        /// Passes the nullable amount type straight to the LineaGarantiaIt constructor; the
        /// parameterless overload uses the other constructor.
        /// </summary>
        public static LineaGarantiaIt CreateLineaGarantiaIt(TipoImporte? tipoImporte)
        {
            return new LineaGarantiaIt(tipoImporte);
        }

        public static LineaGarantiaIt CreateLineaGarantiaIt()
        {
            return new LineaGarantiaIt();
        }

        #region PagaExtra
        public static PagaExtra CreatePagaExtra(ConceptosPagasGarantias conceptoDos)
        {
            // The same conceptoDos object is used for both the daily and the monthly rates, and
            // both day counts are set to 30; the parameterless overload sets none of these.
            var result = new PagaExtra()
                .WithPagasTarifasDiarias(conceptoDos)
                .WithPagasTarifasMensuales(conceptoDos);
            result.DiasPagaExtraTarifasMensuales = 30;
            result.DiasPagaExtraTarifasDiarias = 30;
            return result;
        }

        public static PagaExtra CreatePagaExtra()
        {
            return new PagaExtra();
        }
        #endregion

        /// <summary>
        /// Unlike CategoriaFactory.CreateCategoria, this does not attach DatosAntiguedad.
        /// </summary>
        public static Categoria CreateCategoria()
        {
            return new Categoria();
        }

        public static ConceptoSalarialConvenio CreateConceptoSalarialConvenio()
        {
            return new ConceptoSalarialConvenio();
        }

        // SS
        public static ConvenioSeguridadSocial CreateConvenioSS(string nombre, string codigoSS)
        {
            // Stores nombre in Descripcion and codigoSS in Codigo.
            return new ConvenioSeguridadSocial() { Descripcion = nombre, Codigo = codigoSS };
        }

        public static ConceptosPagasGarantias CreateConceptosPagasGarantias()
        {
            return new ConceptosPagasGarantias();
        }

        public static ConceptoPagasGarantias CreateConceptoPagasGarantias()
        {
            return new ConceptoPagasGarantias();
        }

        public static Formula CreateFormula()
        {
            return new Formula();
        }

        public static ConceptoSalarial CreateConceptoSalarial()
        {
            return new ConceptoSalarial();
        }
    }
}
