/*
 * Lists a salary concept by code and description and orders such items by code through the
 * non-generic IComparable. Codigo notifies on every assignment and Descripcion only on change,
 * while EsMaestro and CodigoWebExterno store without any notification.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(ConceptoSalarial))]
    public class ConceptoSalarialListDto : BaseDto, IComparable
    {
        private int codigo;
        private string descripcion;
        private bool esMaestro = false;
        private int? codigoWebExterno;

        public bool EsMaestro
        {
            get { return esMaestro; }
            set
            {
                if (value != esMaestro)
                    esMaestro = value;
            }
        }

        /// <summary>
        /// Range rejects the default 0, so a code from 1 to 99999 is needed.
        /// </summary>
        [IsRequired]
        [Range(1, 99999)]
        public int Codigo
        {
            get { return codigo; }
            set
            {
                codigo = value;
                NotifyOfPropertyChange(() => Codigo);
            }
        }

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

        public int? CodigoWebExterno
        {
            get => codigoWebExterno;
            set => codigoWebExterno = value;
        }

        public override string ToString()
        {
            // For Codigo 7 and Descripcion "Plus" this gives "7 Plus".
            return string.Format("{0} {1}", Codigo, Descripcion);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other type, while a null argument becomes a
        /// null b. Since a is this, the result is a plain ascending order by Codigo: 5 against 12
        /// gives -1, and a non-null item against null gives -1, so nulls sort last.
        /// </summary>
        int IComparable.CompareTo(object bb)
        {
            var b = (ConceptoSalarialListDto)bb;
            var a = this;

            if (a == null && b == null)
                return 0;

            if (a != null && b != null)
            {
                if (a.Codigo
                    == b.Codigo)
                {
                    return 0;
                }

                if (a.Codigo
                    > b.Codigo)
                {
                    return 1;
                }

                if (a.Codigo
                    < b.Codigo)
                {
                    return -1;
                }

            }
            else
            {
                if (a != null && b == null)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            return 0;
        }
    }
}
