using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    /// <summary>
    /// Dto que incluye un fichero GEROA en formato enseñanza universitaría
    /// </summary>
    [DataContract]
    public class GeroaDto
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public GeroaDto()
        {
            // Both lists start empty so ToString works on a new instance; a deserialized one skips
            // this constructor and may carry null lists, which ToString skips.
            aportaciones = new List<AportacionGeroaDto>();
            trabajadores = new List<TrabajadorGeroraDto>();
        }

        /// <summary>
        /// Datos de la empresa
        /// </summary>
        [DataMember]
        public EmpresaGeroaDto Empresa { get; set; }


        /// <summary>
        /// Trabajadores
        /// </summary>
        [DataMember]
        IList<TrabajadorGeroraDto> trabajadores { get; set; }


        /// <summary>
        /// Trabajadores
        /// </summary>
        public IList<TrabajadorGeroraDto> Trabajadores
        {
            get { return trabajadores; }
            set { trabajadores = value; }
        }

        /// <summary>
        /// Aportaciones
        /// </summary>
        [DataMember]
        private IList<AportacionGeroaDto> aportaciones;

        /// <summary>
        /// Aportaciones
        /// </summary>
        public IList<AportacionGeroaDto> Aportaciones
        {
            get { return aportaciones; }
            set { aportaciones = value; }
        }

        /// <summary>
        /// Totales
        /// </summary>
        [DataMember]
        public TotalesGeroaDto Totales { get; set; }


        /// <summary>
        /// Retorna la representación en cadena de este elemento
        /// </summary>
        /// <returns>Representación en cadena de este elemento</returns>
        public override string ToString()
        {
            // Record order is fixed: EMP, every TRA, every APO, then TOT. A line break goes before
            // each record but the first, so there is no trailing one; with no Empresa the text
            // starts with a line break.
            string fichero = string.Empty;
            if (Empresa != null)
                fichero += Empresa.ToString();

            if (trabajadores != null)
            {
                foreach (TrabajadorGeroraDto item in trabajadores)
                {
                    fichero += Environment.NewLine;
                    fichero += item.ToString();
                }
            }

            if (Aportaciones != null)
            {
                foreach (AportacionGeroaDto item in Aportaciones)
                {
                    fichero += Environment.NewLine;
                    fichero += item.ToString();
                }
            }

            // TOT is written as set; its count and totals are not checked against Aportaciones.
            if (Totales != null)
            {
                fichero += Environment.NewLine;
                fichero += Totales.ToString();
            }

            return fichero;
        }
    }
}
