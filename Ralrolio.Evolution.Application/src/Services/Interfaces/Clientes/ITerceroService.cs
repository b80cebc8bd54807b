/*
 * Contract shared by the client and supplier services. It is a generic IBaseService whose detail
 * DTO must derive from TerceroDto and whose list DTO must derive from TerceroListDto. Its members
 * fall into three groups: parameterless factories for child DTOs such as attachments, contacts,
 * bank accounts, addresses, notes and print formats; overloads of some factories that take an
 * existing DTO of the same type; and catalogue lookups, some taking no arguments and some scoped
 * to an EmpresaDto.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;
using System.Collections.Generic;
using System.ComponentModel;


namespace Ralrolio.Evolution.Application.Services.Interfaces.Clientes
{
    /// <summary>
    /// Interfaz del servicio de la entidad Tercero
    /// </summary>
    [Description("Servicio de consulta de los Clientes y Proveedores")]
    public interface ITerceroService<TDto, TListDto> : IBaseService<TDto, TListDto> where TDto : TerceroDto where TListDto : TerceroListDto
    {
        FicheroAdjuntoDto NewFicheroAdjunto();
        PersonaContactoTerceroDto NewPersonaContacto();
        /// <summary>
        /// One-argument form taking an existing contact; NewBanco and NewDomicilio pair a
        /// parameterless and a one-argument form in the same way.
        /// </summary>
        PersonaContactoTerceroDto NewPersonaContacto(PersonaContactoTerceroDto original);
        FileDto NewFile();
        CuentaBancoDto NewBanco();
        CuentaBancoDto NewBanco(CuentaBancoDto original);
        FormatoImpresionDto NewFormatoImpresion();
        /// <summary>
        /// Returns the base DomicilioDto, whereas NewDomicilio returns the third-party
        /// DomicilioTerceroDto.
        /// </summary>
        DomicilioDto NewDomicilioBase();
        DomicilioTerceroDto NewDomicilio();
        DomicilioTerceroDto NewDomicilio(DomicilioTerceroDto original);
        NotaDto NewNota();

        /// <summary>
        /// Takes one code string yet returns a list, so callers should handle any number of
        /// provinces in the result.
        /// </summary>
        IList<ProvinciaDto> GetProvincia(string Codigo);

        /// <summary>
        /// Takes no company; GetAlmacenesByEmpresa is the form scoped to one EmpresaDto.
        /// </summary>
        IList<AlmacenDto> GetAlmacenes();

        IList<AlmacenDto> GetAlmacenesByEmpresa(EmpresaDto empresa);

        IList<TarifaDto> GetTarifas(EmpresaDto empresa);

        IList<TipoDireccionDto> GetTiposDireccion();

        IList<EstadoDto> GetEstados();

        IList<IdentificacionFiscalDto> GetIdentificacionesFiscales();

        IList<TipoVinculacionDto> GetTiposVinculacion();

        IList<TipoOperacionVinculadaDto> GetTiposOperacion();

        IList<ModeloValoracionDto> GetModelosValoracion();

        IList<CuentaContableEmpresaListDto> GetAllCuentaContableByEmpresa(EmpresaDto empresa);

        IList<TipoFormatoImpresionDto> GetAllTiposFormatoImpresion();

        IList<CategoriaFicheroAdjuntoDto> GetAllCategoriasFicheroAdjunto(EmpresaDto empresa);

        /// <summary>
        /// Returns full ProveedorDto items whatever TDto the implementing service uses, so the
        /// client service exposes this lookup as well.
        /// </summary>
        IList<ProveedorDto> GetAllProveedorByEmpresa(EmpresaDto Empresa);

        IList<PeriodoFacturacionDto> GetPeriodosFacturacion(EmpresaDto empresa);

        IList<TipoNotaDto> GetTiposNota();

        IList<Dto.DepartamentoDto> GetDepartamentos(Dto.Empresas.EmpresaDto empresa);

        IList<GrupoClienteDto> GetGruposCliente(EmpresaDto empresa);

        IList<SubgrupoClienteDto> GetSubgruposTercero(EmpresaDto empresa);

        IList<RutaClienteDto> GetRutasTercero(EmpresaDto empresa);

        IList<ZonaClienteDto> GetZonasTercero(EmpresaDto empresa);

        IList<CadenaClienteDto> GetCadenasTercero(EmpresaDto empresa);

        IList<ClasificadorLibreClienteDto> GetClasificadoresLibreTercero(EmpresaDto empresa);

        IList<PorteDto> GetPortes();

        IList<AgenciaTransporteDto> GetAgenciasTransporte();

        IList<FormaPagoTerceroDto> GetFormasPago(EmpresaDto empresa);

        IList<TipoDocumentoDto> GetTiposDocumento();

        IList<ActividadClienteDto> GetActividadesTercero(EmpresaDto empresa);

        IList<MonedaDto> GetMonedas();

        IList<TipoContactoDto> GetTiposContacto(EmpresaDto empresa);

        IList<TipoClienteDto> GetTiposCliente(EmpresaDto empresa);

        /// <summary>
        /// Returns a ClienteDto by integer id whatever TDto is, so the supplier service carries
        /// this client lookup too.
        /// </summary>
        Dto.Maestros.ClienteDto GetClienteById(int idCliente);

        /// <summary>
        /// A single default EstadoDto, as opposed to the full list from GetEstados.
        /// </summary>
        EstadoDto GetEstadoByDefault();

        IList<RepresentanteComercialDto> GetRepresentantes(EmpresaDto empresa);


        /// <summary>
        /// Same parameter types and return type as BuscarCuentaContable on IAsientoContableService,
        /// but declared separately, so the two interfaces share no base for it.
        /// </summary>
        IList<CuentaContableEmpresaListDto> BuscarCuentaContable(string codigo, EmpresaDto empresa);
    }
}
