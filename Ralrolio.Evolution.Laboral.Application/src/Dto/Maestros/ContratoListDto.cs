/*
 * Represents a contract in a selectable list: a code, a description, its type, working-time,
 * modality and character descriptors, and a selection flag. Every setter except Codigo's notifies
 * only when the value changes; Codigo notifies on every assignment. ToString gives the code and
 * the description for display.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(Contrato))]
    public class ContratoListDto : BaseDto
    {

        #region # Properties

        /// <summary>
        /// The attributes state 0 to 999 for validation, a wider range than the 1 to 999 used for
        /// clause numbers; the setter itself accepts any int and always raises the notification.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(0, 999)]
        [IsRequired]
        public int Codigo
        {
            get { return this.codigo; }
            set
            {
                this.codigo = value;
                NotifyOfPropertyChange("Codigo");
            }
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (value != this.isSelected)
                {
                    this.isSelected = value;
                    NotifyOfPropertyChange("IsSelected");
                }
            }
        }

        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                if (value != this.descripcion)
                {
                    this.descripcion = value;
                    NotifyOfPropertyChange("Descripcion");
                }
            }
        }

        /// <summary>
        /// This and the three descriptors after it are separate DTO references that start null;
        /// each raises its own notification when replaced.
        /// </summary>
        public TipoContratoDto Tipo
        {
            get { return this.tipo; }
            set
            {
                if (value != this.tipo)
                {
                    this.tipo = value;
                    NotifyOfPropertyChange("Tipo");
                }
            }
        }

        public JornadaContratoDto Jornada
        {
            get { return this.jornada; }
            set
            {
                if (value != this.jornada)
                {
                    this.jornada = value;
                    NotifyOfPropertyChange("Jornada");
                }
            }
        }
        public ModalidadContratoDto Modalidad
        {
            get { return this.modalidad; }
            set
            {
                if (value != this.modalidad)
                {
                    this.modalidad = value;
                    NotifyOfPropertyChange("Modalidad");
                }
            }
        }

        public CaracterContratoDto Caracter
        {
            get { return this.caracter; }
            set
            {
                if (value != this.caracter)
                {
                    this.caracter = value;
                    NotifyOfPropertyChange("Caracter");
                }
            }
        }
        #endregion

        #region # Conversion Methods
        /// <summary>
        /// Formats code and description with the current culture: code 12 and description
        /// Indefinido give '12 - Indefinido', and a null description leaves '12 - '.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Descripcion);
        }


        #endregion

        #region # Fields

        /// <summary>
        /// Backing fields; codigo starts at 0, which the range attribute allows, and the references
        /// start null.
        /// </summary>
        private bool isSelected;
        private int codigo;
        private string descripcion;
        private TipoContratoDto tipo;
        private JornadaContratoDto jornada;
        private ModalidadContratoDto modalidad;
        private CaracterContratoDto caracter;

        #endregion
    }
}
