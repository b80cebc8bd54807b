using AutoMapper;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk
{
    /// <summary>
    /// What the advisor-desk service maps (the static Mapper): a company's row of the advisor-desk
    /// companies screen, its company's tax id (empty when it has none, matching no client), name, code and fiscal address contacts (the portal's
    /// programs are added by the service); a worker as the portal's employee, with its tax id, code,
    /// surnames and its last record's centre and agreement (under which the portal gives back the
    /// month's variable concepts).
    /// </summary>
    public class AsesorDeskProfile : Profile
    {
        public AsesorDeskProfile()
        {
            CreateMap<EmpresaLaboral, EmpresaLaboralAsesorDeskListDto>()
                .ForMember(d => d.NIFCIF, o => o.MapFrom(s => s.Empresa.NifCif ?? string.Empty))
                .ForMember(d => d.Nombre, o => o.MapFrom(s => s.Empresa.GetRazonSocialPersonaJuridica()))
                .ForMember(d => d.Codigo, o => o.MapFrom(s => s.Empresa.Codigo))
                .ForMember(d => d.Telefono, o => o.MapFrom(s => s.Empresa.DomicilioFiscal.Telefono))
                .ForMember(d => d.Movil, o => o.MapFrom(s => s.Empresa.DomicilioFiscal.Movil))
                .ForMember(d => d.Mail, o => o.MapFrom(s => s.Empresa.DomicilioFiscal.Email));
            CreateMap<Trabajador, TrabajadorAsesorDesk>()
                .ForMember(d => d.NIFEmpleado, o => o.MapFrom(s => s.NifCif))
                .ForMember(d => d.Codigo, o => o.MapFrom(s => s.CodigoTrabajador))
                .ForMember(d => d.Apellido1, o => o.MapFrom(s => s.Apellido))
                .ForMember(d => d.Apellido2, o => o.MapFrom(s => s.SegundoApellido))
                .ForMember(d => d.CodigoCentroTrabajo, o => o.MapFrom(s => s.UltimaFicha().DatosIdentificacion.CentroTrabajo.Codigo))
                .ForMember(d => d.CodigoConvenio, o => o.MapFrom(s => s.UltimaFicha().DatosIdentificacion.ConvenioColectivo.Codigo));
        }
    }
}
