using System.Linq;
using AutoMapper;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    /// <summary>
    /// How a saved arrear reads back into its DTO: the entity keeps the bases under the payslip's names
    /// (BCCEnAlta...) and the withholdings and employer cost as the lines the calculation wrote
    /// (a contribution line holds its base in Importe and its amount in Deduccion); DtoCC, as GetDtoCC works it
    /// out, is the common contingencies' line 400 with the MEI's 430.
    /// </summary>
    public class AtrasoProfile : Profile
    {
        public AtrasoProfile()
        {
            CreateMap<Atraso, AtrasoDto>()
                .ForMember(d => d.BCCAlta, o => o.MapFrom(s => s.BCCEnAlta ?? 0))
                .ForMember(d => d.BCPAlta, o => o.MapFrom(s => s.BCPEnAlta ?? 0))
                .ForMember(d => d.BCCIT, o => o.MapFrom(s => s.BCCIncapacidadTemporal ?? 0))
                .ForMember(d => d.BCPIT, o => o.MapFrom(s => s.BCPIncapacidadTemporal ?? 0))
                .ForMember(d => d.IRPFDinerario, o => o.MapFrom(s => Lineas(s, ConceptosNominaEnum.DeduccionIRPFTrabajador).Sum(x => x.Importe)))
                .ForMember(d => d.DtoCC, o => o.MapFrom(s => Cuota(s, ConceptosNominaEnum.DeduccionBCCTrabajador) + Cuota(s, ConceptosNominaEnum.DeduccionTrabajadorMEI)))
                .ForMember(d => d.DtoCP, o => o.MapFrom(s => Cuota(s, ConceptosNominaEnum.DeduccionDesempleoTrabajador) + Cuota(s, ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador)
                    + Cuota(s, ConceptosNominaEnum.DeduccionFogasaTrabajador)))
                .ForMember(d => d.DtoHorasExtra, o => o.MapFrom(s => Cuota(s, ConceptosNominaEnum.DeduccionHorasExtraNormalesTrabajador)))
                .ForMember(d => d.DtoHorasExtraEstructurales, o => o.MapFrom(s => Cuota(s, ConceptosNominaEnum.DeduccionHorasExtraEstructuralesTrabajador)))
                .ForMember(d => d.DtoIRPFDinerario, o => o.MapFrom(s => Cuota(s, ConceptosNominaEnum.DeduccionIRPFTrabajador)))
                .ForMember(d => d.DtoIRPFEspecie, o => o.MapFrom(s => Cuota(s, ConceptosNominaEnum.DeduccionIRPFEspecieTrabajador)))
                .ForMember(d => d.CosteEmpresaSegSocial, o => o.MapFrom(s => s.AportacionesEmpresa.Sum(x => x.Aportacion)))
                .ForMember(d => d.BonificacionSegSocial, o => o.MapFrom(s => s.Bonificaciones == null ? 0 : s.Bonificaciones.Sum(x => x.Importe)));
        }

        private static System.Collections.Generic.IEnumerable<ConceptoSalarialNomina> Lineas(Atraso atraso, ConceptosNominaEnum codigo)
        {
            return atraso.ConceptosSalariales.Where(x => x.Codigo == ((int)codigo).ToString());
        }

        private static decimal Cuota(Atraso atraso, ConceptosNominaEnum codigo)
        {
            return Lineas(atraso, codigo).Sum(x => x.Deduccion);
        }
    }
}
