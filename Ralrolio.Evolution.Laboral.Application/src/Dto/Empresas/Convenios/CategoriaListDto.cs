/*
 * Bindable category mapped from the Categoria entity. Code and description carry validation
 * attributes and raise change notifications. The remaining properties are plain values that notify
 * nothing.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    [MapFrom(typeof (Categoria))]
    public class CategoriaListDto : BaseDto
    {
        private int codigo;
        private string descripcion;

        /// <summary>
        /// Valid codes run from 1 to 9999, so 0, the field's default, fails the Range rule until a
        /// code is set.
        /// </summary>
        [IsRequired]
        [Range(1, 9999)]
        public int Codigo
        {
            get { return codigo; }
            set
            {
                // Early return skips the notification when the same code is assigned again.
                if (value == codigo) return;
                codigo = value;
                NotifyOfPropertyChange(() => Codigo);
            }
        }

        /// <summary>
        /// Descriptions longer than 30 characters fail validation; null passes this attribute.
        /// </summary>
        [StringLength(30)]
        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                if (value == descripcion) return;
                descripcion = value;
                NotifyOfPropertyChange(() => Descripcion);
            }
        }

        private int? codigoWebExterno;

        /// <summary>
        /// Changes here raise no notification, so bound views will not refresh on their own.
        /// </summary>
        public int? CodigoWebExterno
        {
            get { return codigoWebExterno; }
            set { codigoWebExterno = value; }
        }

        /// <summary>
        /// A category with code 7 and a null description displays as "7 - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,"{0} - {1}", Codigo, Descripcion);
        }

        /// <summary>
        /// Year, end date and working hours or days are plain auto-properties without change
        /// notification.
        /// </summary>
        public int Anyo { get; set; }

        public DateTime FechaFin { get; set; }

        public decimal? HorasTrabajo { get; set; }

        public int? DiasTrabajo { get; set; }
    }
}
