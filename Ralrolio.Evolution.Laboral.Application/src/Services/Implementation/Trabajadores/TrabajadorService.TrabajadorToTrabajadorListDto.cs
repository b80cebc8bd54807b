/*
 * Turns a worker entity and one of its record sheets (Ficha) into a flat list row, and offers two
 * company-level lookups that forward to GetTrabajadoresByEmpresaCentro. The mapper copies the
 * worker's own identity fields first. Only when a Ficha is given does it go on to fill the
 * contract, identification, company, IRPF, salary and payment groups, plus the derived status
 * flags. Each group is filled only when its source object is present. Any field whose source is
 * missing keeps the value it had on the new DTO.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public partial class TrabajadorService
    {
        /// <summary>
        /// With a null ficha, the result carries only the identity fields copied before the ficha
        /// check. Company data, the active flag and the sheet numbers all stay unset, even though
        /// some of them come from the worker rather than the sheet.
        /// </summary>
        Dto.Trabajadores.TrabajadorListDto TrabajadorToTrabajadorListDto(Trabajador t, Ficha ficha)
        {
            var dto = new Dto.Trabajadores.TrabajadorListDto();
            dto.Id = t.Id;
            dto.CodigoTrabajador = t.CodigoTrabajador;
            dto.Nombre = t.Nombre;
            dto.Apellido = t.Apellido;
            dto.SegundoApellido = t.SegundoApellido;
            dto.NifCif = t.NifCif;
            dto.NAF = t.NAF;
            dto.FechaNacimiento = t.FechaNacimiento;
            // Nacionalidad is turned into text with ToString, so the row holds a string rather
            // than the nationality object.
            if (t.Nacionalidad != null) dto.Nacionalidad = t.Nacionalidad.ToString();

            if (ficha != null)
            {
                if (ficha.DatosContrato != null)
                {
                    dto.FechaAlta = ficha.DatosContrato.FechaAlta;
                    dto.FechaBaja = ficha.DatosContrato.FechaBaja;
                    dto.FechaAntiguedad = ficha.DatosContrato.FechaAntiguedad;
                    dto.Contrato = ficha.DatosContrato.Contrato.Safe();
                    dto.CoeficienteTiempoParcial = ficha.DatosContrato.CoeficienteTiempoParcial;

                    // The leave causes are filled only when the contract has leave data. A
                    // contract with no DatosBaja leaves both cause fields unset.
                    if (ficha.DatosContrato.DatosBaja != null)
                    {
                        dto.CausaBajaCendar = ficha.DatosContrato.DatosBaja.CodigoCENDAR.Safe();
                        dto.CausaBajaCertificadoEmpresa = ficha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa.Safe();
                    }
                    // NivelFormativo is nullable, so the translated text is produced only when
                    // both the affiliation block and the level are present.
                    if (ficha.DatosContrato.DatosContratoAfiliacion != null && ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo != null)
                    {
                        dto.NivelFormativo = ficha.DatosContrato.DatosContratoAfiliacion.NivelFormativo.Value.GetTranslatedValue();
                    }
                }
                if (ficha.DatosIdentificacion != null)
                {
                    dto.Sexo = ficha.DatosIdentificacion.Sexo;
                    dto.CentroId = ficha.DatosIdentificacion.CentroTrabajo.Id;
                    dto.CentroTrabajo = ficha.DatosIdentificacion.CentroTrabajo.Safe().ToString();
                    dto.CategoriaConvenio = ficha.DatosIdentificacion.CategoriaConvenio.Safe().ToString();
                    dto.PuestoTrabajo = ficha.DatosIdentificacion.PuestoTrabajo;
                    // The job position is shown as its ToString text, then " - ", then Valor. For
                    // example, a position printing as "P1" with Valor "Peón" gives "P1 - Peón".
                    // With no position the field is an empty string.
                    dto.PuestoTrabajoValor = ficha.DatosIdentificacion.PuestoDeTrabajo == null ? string.Empty : ficha.DatosIdentificacion.PuestoDeTrabajo.ToString() + " - " + ficha.DatosIdentificacion.PuestoDeTrabajo.Valor;
                    dto.Matricula = ficha.DatosIdentificacion.NumeroMatricula;
                    // This reads DatosContrato inside the identification block, so it checks for
                    // the contract data itself in case the contract block above was skipped.
                    if (ficha.DatosContrato != null) dto.CodigoOcupacion = ficha.DatosContrato.CodigoOcupacion.Safe();
                    dto.CCCEmpresa = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                    dto.DescripcionConvenioColectivo = ficha.DatosIdentificacion.ConvenioColectivo.Safe().ToString();
                    if (ficha.DatosIdentificacion.CodigoCNO != null)
                    {
                        dto.CNO =  ficha.DatosIdentificacion.CodigoCNO.ToString();
                    }

                    // When there is no Domicilio, none of the contact fields are set, Poblacion
                    // included.
                    if (ficha.DatosIdentificacion.Domicilio != null)
                    {
                        dto.Movil = ficha.DatosIdentificacion.Domicilio.Movil;
                        dto.Telefono = ficha.DatosIdentificacion.Domicilio.Telefono;
                        dto.DireccionCompuesta = ficha.DatosIdentificacion.Domicilio.ComponerDireccion();
                        dto.Email = ficha.DatosIdentificacion.Domicilio.Email;

                        // Poblacion becomes an empty string when the address has no town. It stays
                        // unset only when the whole address is missing.
                        if (ficha.DatosIdentificacion.Domicilio.Poblacion != null) dto.Poblacion = ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre.Safe();
                        else dto.Poblacion = string.Empty;
                    }
                }
                // The company fields come from the worker, not the sheet, but they sit inside the
                // ficha check, so they are filled only when a ficha is passed.
                if (t.Empresa != null)
                {
                    dto.EmpresaLaboralId = t.EmpresaId;
                    if (t.Empresa.Empresa != null)
                    {
                        dto.EmpresaId = t.Empresa.Empresa.Id;
                        dto.CIFEmpresa = t.Empresa.Empresa.NifCif;
                        dto.NombreEmpresa = t.Empresa.Empresa.GetRazonSocialPersonaJuridica();
                        dto.CodigoEmpresa = t.Empresa.Empresa.Codigo;
                    }
                }
                if (ficha.DatosIrpf != null)
                {
                    dto.ClavePercepcionIrpf = ficha.DatosIrpf.ClavePercepcionIrpf.Safe();
                    // The agreed minimum percentage is an empty string when none is set. The
                    // applied percentage is always rounded and written as text.
                    dto.PorcentajeMinimoIRPF = ficha.DatosIrpf.PorcentajeMinimoPactado.HasValue ? ficha.DatosIrpf.PorcentajeMinimoPactado.Value.Redondear().ToString() : string.Empty;
                    dto.PorcentajeAplicadoIRPF = ficha.DatosIrpf.PorcentajeAplicado.Redondear().ToString();
                }
                if(ficha.DatosConceptosSalariales != null)
                {
                    dto.PorcentajeReduccionSalarios = ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios;
                }
                if (ficha.DatosParametros != null)
                {
                    // Every link down to DatosCCCPago is checked, and the list must have at least
                    // one entry. The IBAN is taken from the first payment account only.
                    if (ficha.DatosParametros.FormasPago != null && ficha.DatosParametros.FormasPago.DatosCCCPago != null && ficha.DatosParametros.FormasPago.DatosCCCPago.Count > 0)
                    {
                        dto.CodigoIban = ficha.DatosParametros.FormasPago.DatosCCCPago.FirstOrDefault().CodigoIban.Safe();
                    }
                }
                dto.Tarifa = ficha.GetTarifa();
                dto.NumeroFicha = ficha.Numero;
                // This lists the ids of every sheet the worker has, not just the one being mapped.
                dto.IdsFichaReferidas = t.Fichas.Select(x => x.Id).ToList();
                dto.FechaVencimiento = ficha.GetFechaVencimiento();
                // The worker counts as active when a sheet is active in today's local window. The
                // window runs from midnight to 23:59:59 of the current date.
                dto.EstaActivo = t.HasFichaActiva(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59));
                // This is true when this sheet's number equals the highest number among the
                // worker's sheets. If several sheets share that highest number, each of them
                // reports true.
                dto.EsUltimaFicha = ficha.Numero == t.Fichas.Max(x => x.Numero);
            }

            return dto;
        }

        /// <summary>
        /// Passes null for the centre and period arguments and true as the last argument, so a
        /// different overload of GetTrabajadoresByEmpresaCentro than the one used below is reached.
        /// </summary>
        public IList<Dto.Trabajadores.TrabajadorListDto> GetTrabajadoresByEmpresa(Ralrolio.Evolution.Application.Dto.Empresas.EmpresaDto empresa)
        {

            return GetTrabajadoresByEmpresaCentro(empresa, null, null, true);
        }

        /// <summary>
        /// Same lookup, but passes the period and the optional certificate model through, with null
        /// still given for the centre.
        /// </summary>
        public IList<Dto.Trabajadores.TrabajadorListDto> GetTrabajadoresByEmpresa(EmpresaDto empresa, DateTime periodo, TipoModeloCertificadoEmpresaEnum? modeloCertificadoEmpresa)
        {
            return GetTrabajadoresByEmpresaCentro(empresa, null, periodo, modeloCertificadoEmpresa);
        }
    }
}
