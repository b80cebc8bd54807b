using System.Collections.Generic;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    /// <summary>
    /// A company with its tax address, fiscal years, logo and signature.
    /// </summary>
    [MapFrom(typeof(Empresa))]
    public class EmpresaDto : PersonaDto
    {
        public string Codigo { get; set; }

        public string NombreEmpresa { get; set; }

        /// <summary>
        /// Takes the general data (names, tax id, fiscal address) of another company with the same tax id.
        /// </summary>
        public void CopiarEmpresaDatosGenerales(EmpresaDto empresa)
        {
            NombreEmpresa = empresa.NombreEmpresa;
            RazonSocial = empresa.RazonSocial;
            EsPersonaFisica = empresa.EsPersonaFisica;
            Nombre = empresa.Nombre;
            Apellido = empresa.Apellido;
            SegundoApellido = empresa.SegundoApellido;
            NifCif = empresa.NifCif;
            DomicilioFiscal = empresa.DomicilioFiscal;
        }

        public string NombreEmpresaWithCodigo
        {
            get { return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", Codigo, NombreEmpresa); }
        }

        public string RazonSocial { get; set; }

        /// <summary>
        /// A natural person (NIF or NIE) rather than a legal one.
        /// </summary>
        public bool EsPersonaFisica { get; set; }

        public DomicilioDto DomicilioFiscal { get; set; }

        public IList<EjercicioFiscalDto> EjerciciosFiscales { get; set; }

        public FileDto Logo { get; set; }

        public FileDto Firma { get; set; }

        public ParametrizacionAsesorDeskDto ParametrizacionAsesorDesk { get; set; }

        /// <summary>
        /// The name as a legal entity: the company name of a legal person, the full name of a
        /// natural one.
        /// </summary>
        public string GetRazonSocialPersonaJuridica()
        {
            return EsPersonaFisica ? NombreCompleto : RazonSocial;
        }
    }
}
