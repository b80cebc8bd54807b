/*
 * Carries the list-level data of one Convenio: its codes, year, description, validity dates,
 * registry data and nested lists of ConceptoSalarialListDto and CategoriaListDto, on top of
 * BaseDto.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class ConvenioListDto : BaseDto        
    {
        public string Codigo { get; set; }
        public string CodigoOrdenado { get; set; }
        public string Anyo { get; set; }
        public string Descripcion { get; set; }
        public DateTime? FechaEntradaVigor { get; set; }
        public string Boletin { get; set; }
        public DateTime? FechaAplicacion { get; set; }
        public DateTime? FechaCaducidad { get; set; }
        public string CodigoRegistro { get; set; }
        public string AmbitoAplicacion { get; set; }
        public IList<ConceptoSalarialListDto> ConceptosSalariales { get; set; }
        public IList<CategoriaListDto> Categorias { get; set; }
       
        /// <summary>
        /// Joins Codigo, Descripcion and Anyo with " - "; a null part renders as empty, so Codigo
        /// "001", Descripcion "Metal" and a null Anyo give "001 - Metal - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1} - {2}", Codigo, Descripcion, Anyo);
        }
    }
}
