/*
 * Holds one company segment and a set of worker segments, and joins them into text: the company's
 * text first, then each worker that has at least one pay concept, each on a new line. Workers with
 * no concepts are left out.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Domain;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.CRA
{
    public class CRADto: BaseDto
    {
        DDEDto datosEmpresa;
        Dictionary<string, TRBDto> datosTrabajadores;

        public CRADto()
        {
            DatosTrabajadores = new Dictionary<string, TRBDto>();
        }

        public DDEDto DatosEmpresa
        {
            get { return datosEmpresa; }
            set { datosEmpresa = value; }
        }

        public Dictionary<string, TRBDto> DatosTrabajadores
        {
            get { return datosTrabajadores; }
            set { datosTrabajadores = value; }
        }

        public override string ToString()
        {
            var result = string.Empty;

            // Returns an empty string unless a company is set and at least one worker has
            // concepts, so the company text is never written alone.
            if (DatosEmpresa != null && DatosTrabajadores.ToList().Count > 0 && DatosTrabajadores.Any(x => x.Value.ConceptosRetributivos.Count > 0))
            {
                result += DatosEmpresa.ToString();
                foreach (var dtrabajador in DatosTrabajadores.ToList())
                {
                    if (dtrabajador.Value.ConceptosRetributivos.Count > 0)
                    {
                        result += System.Environment.NewLine;
                        result += dtrabajador.Value.ToString();
                    }
                }
            }
            return result;
        }


    }
}
