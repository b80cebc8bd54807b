/*
 * Declares the contract for FDIDto documents on top of IBaseService<FDIDto>. It covers creating
 * one from a VariacionPeriodoITDto for a worker and ficha, listing them by period and autorizado
 * id, writing a list to a file for an AutorizadoSistemaRedDto, and recording which were sent.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    public interface IDocumentosINSSService : IBaseService<FDIDto>,
                                        ITransientDependency
    {
        /// <summary>
        /// The caller supplies winSuitVersion, and the method returns a string.
        /// </summary>
        string CrearFicheroDocumentoINSS(IList<FDIDto> movimientosDto, string winSuitVersion, AutorizadoSistemaRedDto autorizado);

        void CrearDocumentoINSS(VariacionPeriodoITDto variacionIT, FDIDto DocumentoINSS, int trabajadorId, int fichaId);
        IList<FDIListDto> GetDocumentosINSS(DateTime periodo, int idAutorizadoSistemaRed);

        FichaDto GetFicha(int fichaId);

        /// <summary>
        /// Takes the same list type that CrearFicheroDocumentoINSS writes, so the documents just
        /// written can be recorded as sent.
        /// </summary>
        void SaveFDIEnviados(IList<FDIDto> documentos);
    }
}
