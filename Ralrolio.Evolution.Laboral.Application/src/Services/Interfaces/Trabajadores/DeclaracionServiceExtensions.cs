using System;
using System.Reflection;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    /// <summary>
    /// The screens of forms 190 and 296 are generic in the DTO alone (GetModelo190Calculado&lt;TDto&gt;);
    /// the service takes the DTO and its entity. The entity is the class of the DTO's name without "Dto"
    /// beside Declaracion (Modelo190AEATDto -> Modelo190AEAT).
    /// </summary>
    public static class DeclaracionServiceExtensions
    {
        public static TDto GetModelo190Calculado<TDto>(this IDeclaracionService service, string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false)
            where TDto : Modelo190Dto, new()
        {
            return (TDto)Invoke<TDto>(service, "GetModelo190Calculado", nifCifEmpresa, ejercicio, incluirEmpleadosHogar);
        }

        public static TDto GetModelo296Calculado<TDto>(this IDeclaracionService service, string nifCifEmpresa, int ejercicio, bool incluirEmpleadosHogar = false)
            where TDto : Modelo296Dto, new()
        {
            return (TDto)Invoke<TDto>(service, "GetModelo296Calculado", nifCifEmpresa, ejercicio, incluirEmpleadosHogar);
        }

        private static object Invoke<TDto>(IDeclaracionService service, string metodo, params object[] parametros)
        {
            var nombreEntidad = typeof(Declaracion).Namespace + "." + typeof(TDto).Name.Substring(0, typeof(TDto).Name.Length - "Dto".Length);
            var entidad = typeof(Declaracion).Assembly.GetType(nombreEntidad, true);
            try
            {
                return typeof(IDeclaracionService).GetMethod(metodo).MakeGenericMethod(typeof(TDto), entidad).Invoke(service, parametros);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }
    }
}
