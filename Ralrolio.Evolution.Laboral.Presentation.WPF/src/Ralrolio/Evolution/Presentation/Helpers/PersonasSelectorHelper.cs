using System.Linq;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;

namespace Ralrolio.Evolution.Presentation.Helpers
{
    /// <summary>
    /// Looks for the companies and persons already stored with the tax id of the one being edited,
    /// and lets the user take the data of one of them.
    /// </summary>
    public static class PersonasSelectorHelper
    {
        /// <summary>
        /// Null when nobody else has the tax id; the match the user accepts (companies first);
        /// the edited person itself when the user declines.
        /// </summary>
        public static PersonaDto ShowSameEmpresasAndPersonas(IPersonaSearcher personaSearcher, PersonaDto persona)
        {
            if (persona == null || string.IsNullOrEmpty(persona.NifCif))
            {
                return null;
            }

            SearchResultPersona resultado = personaSearcher.GetPersonasByNifCif(persona.NifCif, persona.IsNew ? (int?)null : persona.Id);
            PersonaDto encontrada = (resultado.Empresas ?? Enumerable.Empty<EmpresaDto>()).Cast<PersonaDto>()
                .Concat(resultado.Representantes ?? Enumerable.Empty<PersonaDto>())
                .Concat(resultado.Trabajadores ?? Enumerable.Empty<PersonaDto>())
                .FirstOrDefault();
            if (encontrada == null)
            {
                return null;
            }

            return DisplayMessagesHelper.ShowMessageConfirmation(
                string.Format("Ya existe {0} con el NIF/CIF {1}. ¿Desea usar sus datos?", encontrada.NombreCompleto, encontrada.NifCif),
                "NIF/CIF existente")
                ? encontrada
                : persona;
        }
    }
}
