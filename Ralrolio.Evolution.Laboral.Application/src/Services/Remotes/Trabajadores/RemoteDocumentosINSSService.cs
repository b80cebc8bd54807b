/*
 * Implements IDocumentosINSSService by passing each call to the inherited Invoke as a lambda that
 * calls the same-named member on p. Results come back unchanged, and the class holds no state. Its
 * one override keeps the base entity conversion as it is.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    /// <summary>
    /// The base type arguments bind FDI, FDIDto and IDocumentosINSSService, and the constructor
    /// only passes the configuration provider on.
    /// </summary>
    public class RemoteDocumentosINSSService : RemoteBaseService<FDI, FDIDto, IDocumentosINSSService>, IDocumentosINSSService
    {
        public RemoteDocumentosINSSService(IConfigurationProvider configurationProvider) 
            : base (configurationProvider)
        {
        }
        
        /// <summary>
        /// Dto.Trabajadores.Variaciones is resolved against the enclosing
        /// Ralrolio.Evolution.Laboral.Application namespace, so moving this class to another
        /// namespace can break the reference.
        /// </summary>
        public void CrearDocumentoINSS(VariacionPeriodoITDto variacionIT, FDIDto DocumentoINSS, int trabajadorId, int fichaId)
        {
            // This is a void call, so Invoke takes one type argument. trabajadorId and fichaId are
            // both int, so swapping them would compile without warning.
            Invoke<IDocumentosINSSService>(p => p.CrearDocumentoINSS(variacionIT, DocumentoINSS, trabajadorId, fichaId));
        }

        /// <summary>
        /// periodo and idAutorizadoSistemaRed pass through unchanged, and the list comes back as
        /// returned.
        /// </summary>
        public IList<FDIListDto> GetDocumentosINSS(DateTime periodo, int idAutorizadoSistemaRed)
        {
            return Invoke(p => p.GetDocumentosINSS(periodo, idAutorizadoSistemaRed));
        }

        public FichaDto GetFicha(int fichaId)
        {
            return Invoke(p => p.GetFicha(fichaId));
        }
        /// <summary>
        /// Here Invoke is called without type arguments for a void member, which leaves the
        /// overload choice to the compiler.
        /// </summary>
        public void SaveFDIEnviados(IList<FDIDto> documentos)
        {
            Invoke(p => p.SaveFDIEnviados(documentos));
        }

        /// <summary>
        /// It calls the base class's conversion directly, not through Invoke.
        /// </summary>
        public override FDI EntityFromDto(FDIDto dto)
        {
            // Removing this override would not change behaviour, since it returns exactly what the
            // base conversion yields.
            return 
                base.EntityFromDto(dto);
        }

        /// <summary>
        /// The string result is returned untouched, and winSuitVersion is forwarded as received.
        /// </summary>
        public string CrearFicheroDocumentoINSS(IList<FDIDto> movimientosDto, string winSuitVersion, AutorizadoSistemaRedDto autorizado)
        {
            return Invoke<IDocumentosINSSService, string>(p => p.CrearFicheroDocumentoINSS(movimientosDto, winSuitVersion, autorizado));
        }
    }
}
