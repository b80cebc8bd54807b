/*
 * Gathers data for the company-level listings and files. One routine builds the FPHIB form rows
 * from the company's contribution slices. The other fills each worker DTO with the tax id of its
 * centre's signing representative. Both read through RepositoryFactory and return or fill DTOs
 * without saving anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService
    {
        /// <summary>
        /// The data of the FPHIB form, one row per contribution account of the company's slices in
        /// the range (the same slices CrearFicheroModeloFPHIB stamps).
        /// </summary>
        public IList<DatosModeloFPHIBDto> GetDatosModeloFPHIB(EmpresaLaboralListadoDto empresa, DateTime fechaDesde, DateTime fechaHasta, bool incluirAtrasos)
        {
            // A slice is kept when it overlaps the range, with both ends inclusive. For example, a
            // slice from 15 March to 15 April overlaps a range from 1 April to 30 April.
            var tramos = RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Empresa.Id == empresa.IdEmpresaOriginal && x.FechaInicio <= fechaHasta && x.FechaFin >= fechaDesde);
            // Slices of settlement type L03 are dropped unless arrears are asked for.
            if (!incluirAtrasos)
                tramos = tramos.Where(x => x.TipoLiquidacion != TipoLiquidacionEnum.L03);

            var result = new List<DatosModeloFPHIBDto>();
            // The slices are loaded with ToList and then grouped in memory by the company's
            // contribution account number on the Sueldo. This gives one row per account.
            foreach (var listado in tramos.ToList().GroupBy(x => x.Sueldo.NumeroAfiliacionSeguridadSocialEmpresa))
            {
                // The company data comes from the first slice of the group, since the query only
                // returned slices of the requested company.
                var empresaLaboral = listado.First().Trabajador.Empresa;
                var centro = empresaLaboral.MainCentro;
                var domicilio = empresaLaboral.Empresa.DomicilioFiscal;
                // Each row counts distinct workers, so a worker with several slices on one account
                // counts once. The BCP is the sum over all the slices.
                result.Add(new DatosModeloFPHIBDto
                {
                    RazonSocial = empresaLaboral.Empresa.RazonSocial.Safe(),
                    CodigoCNAE = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CodigosCnae != null ? centro.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault()?.Codigo.Safe() ?? string.Empty : string.Empty,
                    MutuaAccidente = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.MutuaAccidente != null ? centro.ConfiguracionSeguridadSocial.MutuaAccidente.Nombre : string.Empty,
                    DomicilioFiscal = domicilio == null ? string.Empty : domicilio.ToString(),
                    LocalidadCPPostal = domicilio == null || domicilio.Poblacion == null ? string.Empty : $"{domicilio.Poblacion.Nombre.Safe()} CP:{domicilio.CodigoPostal.Safe()}",
                    NifCifEmpresa = empresaLaboral.Empresa.NifCif,
                    CCC = listado.Key.Safe(),
                    NumeroTrabajadores = listado.Select(x => x.Trabajador.Id).Distinct().Count(),
                    BCP = listado.Sum(x => x.BCP).Safe(),
                    FirmaEmpresa = empresaLaboral.Empresa.Firma == null ? null : empresaLaboral.Empresa.Firma.Data
                });
            }

            return result;
        }

        /// <summary>
        /// Sets on each worker the NIF/CIF of the representative of its centre who signs (the one
        /// flagged FirmaIrpf, as for RepresentanteCentro); empty when the centre has none.
        /// </summary>
        public void RellenarCifRepresentante(IList<TrabajadorListadoDto> trabajadores)
        {
            foreach (var trabajador in trabajadores)
            {
                // Each worker needs its own centre lookup. A missing centre, or one with no
                // representative flagged FirmaIrpf, leaves the tax id empty.
                var centro = RepositoryFactory.GetById<Centro>(trabajador.IdCentro);
                var representante = centro == null ? null : centro.Representantes.FirstOrDefault(r => r.FirmaIrpf);
                trabajador.CifRepresentante = representante == null ? string.Empty : representante.NifCif;
            }
        }
    }
}
