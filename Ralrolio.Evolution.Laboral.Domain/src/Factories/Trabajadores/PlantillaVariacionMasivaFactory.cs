/*
 * Creates mass variation templates preset to the Concepto salary concept type, with an empty list
 * of master concepts and the local creation time.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    public class PlantillaVariacionMasivaFactory
    {
        public static PlantillaVariacionMasiva CreatePlantillaVariacionMasiva()
        {
            // Tipo holds the translated text of the same enum value put in TipoConcepto, so
            // changing one default means changing both.
            return new PlantillaVariacionMasiva
            {
                ConceptosSalarialesMaestros = new System.Collections.Generic.List<ConceptoMaestroPlantillaVariacionMasiva>(),
                FechaCreacion = DateTime.Now,
                Tipo = TipoConceptoSalarialEnum.Concepto.GetTranslatedValue(),
                TipoConcepto = TipoConceptoSalarialEnum.Concepto
            };
        }

        public static ConceptoMaestroPlantillaVariacionMasiva CreateConceptoMaestroPlantillaVariacionMasiva()
        {
            return new ConceptoMaestroPlantillaVariacionMasiva();
        }
    }
}
