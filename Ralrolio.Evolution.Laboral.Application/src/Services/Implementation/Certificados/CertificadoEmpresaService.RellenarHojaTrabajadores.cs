/*
 * Fills one worksheet row describing a single worker for a multiple-remittance certificate. The
 * worker's row is placed by their position in the list passed in. The worker entity is loaded by
 * id, and the matching record (ficha) supplies the start date and the contribution account. The
 * caller's period, ERTE type, ERE number and labour authority or province fill the remaining
 * cells.
 */
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService
    {
        #region REMESAS MULTIPLES

        private void RellenarHojaTrabajadores(List<TrabajadorListadoDto> trabajadores, Range xlRangeEmpresa, TrabajadorListadoDto t, DateTime periodo, TipoERTE SelectedTipoERTE, string numeroERE, AutoridadLaboral SelectedAutoridadLaboral, Centro centro, ProvinciaDto provincia)
        {
            // Row 1 is left to the header, so the first worker lands in row 2; a worker at index 2
            // goes to row 4.
            var numFila = trabajadores.IndexOf(t) + 2;

            var entity = RepositoryFactory.GetById<Trabajador>(t.Id);

            // The record is chosen by the list item's record number, and it drives the
            // contribution account below.
            var ficha = entity.Fichas.Where(x => x.Numero == t.NumeroFicha).FirstOrDefault();
            var relacion = entity.GetFichasConsecutivas();

            // Gives the original start date for that same record; column 9 writes it or leaves it
            // blank.
            var fechaAlta = entity.FechaAltaOriginalFicha(entity.Fichas.Where(x => x.Numero == t.NumeroFicha).FirstOrDefault());

            // The regime's Social Security code prefixes the account code only when both
            // configuration and regime exist; otherwise the prefix is empty.
            string cuentaCotizacion = (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null ? ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial : string.Empty) + ficha.DatosIdentificacion.CentroTrabajo.GetCodigoCuentaCotizacion(entity, ficha);

            xlRangeEmpresa[numFila, 1] = cuentaCotizacion;
            xlRangeEmpresa[numFila, 2] = t.NAF;
            // The province code wins; without a province, the labour authority's integer enum
            // value is written instead.
            xlRangeEmpresa[numFila, 3] = provincia != null ? provincia.Codigo : SelectedAutoridadLaboral.GetIntValue().ToString();
            xlRangeEmpresa[numFila, 4] = numeroERE;
            xlRangeEmpresa[numFila, 5] = SelectedTipoERTE.GetValueAttribute();
            // A period of 15 March 2020 is written as "20200315".
            xlRangeEmpresa[numFila, 6] = periodo.ToString("yyyyMMdd");
            xlRangeEmpresa[numFila, 7] = t.NombreCompleto;
            xlRangeEmpresa[numFila, 8] = t.NifCif;
            xlRangeEmpresa[numFila, 9] = fechaAlta.HasValue ? fechaAlta.Value.ToString("yyyyMMdd") : string.Empty;
            // A reduction of 70 is written after Redondear, while 100 or more leaves the cell
            // null.
            xlRangeEmpresa[numFila, 10] = t.PorcentajeReduccion < 100 ? t.PorcentajeReduccion.Redondear() : (decimal?)null;
        }

        #endregion
    }
}
