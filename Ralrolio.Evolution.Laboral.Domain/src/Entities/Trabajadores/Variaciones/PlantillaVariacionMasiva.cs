/*
 * Template entity with creation data, a lock flag, concept and base types, and a list of master
 * salary concepts. AddConceptoSalarialMaestro creates the list the first time it is needed and
 * adds a concept only when its code is not already in the list.
 */
using Ralrolio.Core.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public class PlantillaVariacionMasiva : Entity
    {
        protected internal PlantillaVariacionMasiva() { }

        public bool Bloqueada { get; set; }
        public DateTime FechaCreacion { get; set; }
        public string UsuarioCreacion { get; set; }
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public string Tipo { get; set; }

        public virtual IList<ConceptoMaestroPlantillaVariacionMasiva> ConceptosSalarialesMaestros { get; set; }
        public TipoConceptoSalarialEnum TipoConcepto { get; set; }

        public TipoConceptoBasesEnum TipoBase { get; set; }

        public void AddConceptoSalarialMaestro(int codigo, string descripcion)
        {
            if(ConceptosSalarialesMaestros == null)
            {
                ConceptosSalarialesMaestros = new List<ConceptoMaestroPlantillaVariacionMasiva>();
            }

            // A code that is already present is ignored without an error, and the first
            // description is kept. For example, adding code 10 twice with different descriptions
            // leaves one entry holding the first description.
            if (!ConceptosSalarialesMaestros.Select(c => c.Codigo).Contains(codigo))
            {
                ConceptosSalarialesMaestros.Add(new ConceptoMaestroPlantillaVariacionMasiva { Codigo = codigo, Descripcion = descripcion });
            }
        }
    }
}
