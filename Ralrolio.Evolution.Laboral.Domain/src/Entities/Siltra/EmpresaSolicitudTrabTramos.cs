/*
 * Extends EmpresaSolicitud with a NumTrabajadoresAlta integer that can be set directly or through
 * a chainable method.
 */
#region Using References



#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
	public class EmpresaSolicitudTrabTramos:EmpresaSolicitud
	{
        public int NumTrabajadoresAlta { get; set; }

        public EmpresaSolicitudTrabTramos WithNumTrabajadoresAlta(int numTrabajadoresAlta)
        {
            this.NumTrabajadoresAlta = numTrabajadoresAlta;
            // Returns this same instance, so further calls can be chained.
            return this;
        }

    }
}
