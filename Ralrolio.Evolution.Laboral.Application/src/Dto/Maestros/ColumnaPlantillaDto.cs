/*
 * Describes one column of a template: its header name, the formula that fills it and its column
 * position. Each setter notifies only when the value differs. NombreColumna and Formula are marked
 * required for validation, while Columna has no attribute and defaults to 0.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(ColumnaPlantilla))]
    public class ColumnaPlantillaDto : BaseDto
    {
        #region # Properties

        [IsRequired]
        public string NombreColumna
        {
            get
            {
                return this.nombreColumna;
            }
            set
            {
                if (value != this.nombreColumna)
                {
                    this.nombreColumna = value;
                    NotifyOfPropertyChange("NombreColumna");
                }
            }
        }

        [IsRequired]
        public FormulaDto Formula
        {
            get
            {
                return formula;
            }
            set
            {
                if (value != this.formula)
                {
                    this.formula = value;
                    NotifyOfPropertyChange("Formula");
                }
            }
        }

        /// <summary>
        /// Position of the column; nothing here checks it against other columns, so duplicate or
        /// negative positions are stored as given.
        /// </summary>
        public int Columna
        {
            get
            {
                return columna;
            }
            set
            {
                if (this.columna != value)
                {
                    this.columna = value;
                    NotifyOfPropertyChange("Columna");
                }
            }
        }

        #endregion

        #region # Fields

        /// <summary>
        /// Backing fields start as null, null and 0 until the setters assign them.
        /// </summary>
        private string nombreColumna;
        private FormulaDto formula;
        private int columna;

        #endregion
    }
}
