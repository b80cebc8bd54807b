/*
 * Builds category objects with preset values, and CreateCategoria gives each new Categoria its own
 * DatosAntiguedad from CreateDatosAntiguedad.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Empresas
{
    public static class CategoriaFactory
    {
        public static Categoria CreateCategoria()
        {
            var result = new Categoria();
            // Because the seniority data is attached here, a category from this factory has it
            // from the start, unlike the Categoria that ConvenioFactory.CreateCategoria returns.
            result.WithDatosAntiguedad(CreateDatosAntiguedad());
            return result;
        }

        public static DatosAntiguedad CreateDatosAntiguedad()
        {
            return new DatosAntiguedad();
        }

        public static LineaAntiguedadCategoria CreateLineaAntiguedadCategoria()
        {
            // Each new seniority line is preset to Aplicar R and TipoCambio A.
            return new LineaAntiguedadCategoria
                {
                    Aplicar = AplicarCategoria.R,
                    TipoCambio = TipoCambioCategoria.A
                };
        }
        public static ConceptoSalarialCategoria CreateConceptoSalarialCategoria()
        {
            return new ConceptoSalarialCategoria();
        }

        public static PagaExtraCategoria CreatePagaExtraCategoria()
        {
            return new PagaExtraCategoria();
        }

        public static PagaExtraCategoria CreatePagaExtraCategoria(PagaExtra pagaExtra)
        {
            // Links the given extra payment by calling WithPagaExtra with the flag true on a fresh
            // PagaExtraCategoria, and returns what that call returns.
            return CreatePagaExtraCategoria().WithPagaExtra(pagaExtra, true);
        }

        public static ConceptoSalarialConvenio CreateConceptoSalarialConvenio()
        {
            return new ConceptoSalarialConvenio();
        }
    }
}
