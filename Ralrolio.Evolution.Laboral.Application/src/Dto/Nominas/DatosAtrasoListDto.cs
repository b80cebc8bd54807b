/*
 * Gives a list view of an arrears (atraso) record, mapped from the DatosAtraso entity, with its
 * year, revision, reason, dates, IRPF option, type and summary company, centre and worker DTOs;
 * ToString builds a short label for display.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    [MapFrom(typeof(DatosAtraso))]
    public class DatosAtrasoListDto : BaseDto
    {
        [DataMember]
        public int Ejercicio { get; set; }

        [DataMember]
        public int Revision { get; set; }

        [DataMember]
        public MotivoAtrasoEnum Motivo { get; set; }

        [DataMember]
        public DateTime FechaControl { get; set; }

        [DataMember]
        public DateTime PeriodoDevengo { get; set; }

        [DataMember]
        public PorcentajeIRPFAtrasoEnum PorcentajeIRPFAplicar { get; set; }

        [DataMember]
        public TipoAtrasoEnum Tipo { get; set; }

        [DataMember]
        public EmpresaListDto Empresa { get; set; }

        [DataMember]
        public CentroListDto Centro { get; set; }

        [DataMember]
        public TrabajadorListDto Trabajador { get; set; }

        public override string ToString()
        {
            // The worker part is empty when Trabajador is null, e.g. Ejercicio 15 gives "Atraso:
            // 15-"; otherwise the names are joined by spaces, and a null surname formats as empty,
            // leaving an extra space.
            return string.Format("Atraso: {0}-{1}", Ejercicio, Trabajador != null ? string.Format("{0} {1} {2}", Trabajador.Nombre.Safe(), Trabajador.Apellido, Trabajador.SegundoApellido) : string.Empty);
        }
    }
}
