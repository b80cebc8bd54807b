/*
 * Describes a department by code and description, with an attached company selection and audit
 * fields for creation and last change. Codigo and Descripcion sit on serialized backing fields
 * behind setters that notify only on a real change, while the remaining properties are plain
 * auto-properties. ToString joins code and description as "code - description".
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto
{
    [MapFrom(typeof(Departamento))]
    public class DepartamentoDto : BaseDto
    {
        [DataMember]
        private string codigo;
        [DataMember]
        private string descripcion;

        public DepartamentoDto()
        {
        }

        public EmpresaSelectableDto Empresa { get; set; }

        /// <summary>
        /// Codigo is both required and tagged [DomainSignature]; it is the only property in this
        /// class with that tag.
        /// </summary>
        [Ralrolio.Core.Infraestructure.Validation.DataAnnotations.IsRequired]
        [DomainSignature]
        public string Codigo
        {
            get
            {
                return codigo;
            }
            set
            {
                if (value != codigo)
                {
                    codigo = value;
                    NotifyOfPropertyChange(() => Codigo);
                }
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
                if (value != descripcion)
                {
                    descripcion = value;
                    NotifyOfPropertyChange(() => Descripcion);
                }
            }
        }

        /// <summary>
        /// These audit values are plain auto-properties without [DataMember], so assigning them
        /// raises no change notification, unlike Codigo and Descripcion.
        /// </summary>
        public DateTime? FechaAlta{get;set;}
        public DateTime? FechaUltimaModificacion{get;set;}


        public string UsuarioAlta{get;set;}
        public string UsuarioModificacion{get;set;}

        public override string ToString()
        {
            return $@"{Codigo} - {Descripcion}";
        }
    }
}
