/*
 * Editable row identified by CodigoEmpresa, CodigoCentro, CodigoConvenio and Codigo, each marked
 * IsRequired, with DataAnnotations limits: CodigoEmpresa 1 to 5 characters, CodigoCentro 1 to 3,
 * CodigoConvenio 1 to 6, and Codigo between 1 and 999. Setters raise change notifications.
 * SetCodigoEmpresa is the only path that changes a value without one.
 */
using Ralrolio.Core.Application.Dto.Base;
using System;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Asientos;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    public class ConceptoSalarialEnlaceContableListDto : BaseDto
    {
        private string codigoEmpresa;
        private string codigoCentro;
        private string codigoConvenio;
        private int codigo;
        private string descripcion;

        public ConceptoSalarialEnlaceContableListDto()
        {
        }

        [StringLength(5, MinimumLength = 1)]
        [IsRequired]
        public string CodigoEmpresa
        {
            get
            {
                return codigoEmpresa;
            }
            // CodigoEmpresa and Codigo notify on every assignment, even when the value is
            // unchanged, whereas the other setters return early on an equal value.
            set
            {
                codigoEmpresa = value;
                NotifyOfPropertyChange(() => CodigoEmpresa);
            }
        }

        [StringLength(3, MinimumLength = 1)]
        [IsRequired]
        public string CodigoCentro
        {
            get
            {
                return codigoCentro;
            }
            set
            {
                if (value == codigoCentro)
                    return;
                codigoCentro = value;
                NotifyOfPropertyChange(() => CodigoCentro);
            }
        }

        [StringLength(6, MinimumLength = 1)]
        [IsRequired]
        public string CodigoConvenio
        {
            get
            {
                return codigoConvenio;
            }
            set
            {
                if (value == codigoConvenio)
                    return;
                codigoConvenio = value;
                NotifyOfPropertyChange(() => CodigoConvenio);
            }
        }

        [Range(1, 999)]
        [IsRequired]
        public int Codigo
        {
            get
            {
                return codigo;
            }
            set
            {
                codigo = value;
                NotifyOfPropertyChange(() => Codigo);
            }
        }

        public string Descripcion
        {
            get
            {
                return descripcion;
            }
            set
            {
                if (value == descripcion)
                    return;
                descripcion = value;
                NotifyOfPropertyChange(() => Descripcion);
            }
        }

        /// <summary>
        /// Writes the backing field directly, bypassing the CodigoEmpresa setter, so no change
        /// notification is raised.
        /// </summary>
        public void SetCodigoEmpresa(string nuevo)
        {
            codigoEmpresa = nuevo;
        }

        /// <summary>
        /// Label "Codigo - Descripcion", e.g. 7 and "X" give "7 - X"; it is formatted with the
        /// current culture because no provider is passed.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
