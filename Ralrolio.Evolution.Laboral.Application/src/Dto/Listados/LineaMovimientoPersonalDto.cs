/*
 * Carries one line of a staff-movement listing as three text values (worker, movement and date),
 * stored exactly as given with no parsing or validation.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class LineaMovimientoPersonalDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        #region Campos

        private String trabajador;
        private String movimiento;
        private String fecha;

        #endregion

        #region Propiedades

        public String Trabajador
        {
            get { return trabajador; }
            set { trabajador = value; }
        }

        public String Movimiento
        {
            get { return movimiento; }
            set { movimiento = value; }
        }

        public String Fecha
        {
            get { return fecha; }
            set { fecha = value; }
        }
        #endregion
    }
}
