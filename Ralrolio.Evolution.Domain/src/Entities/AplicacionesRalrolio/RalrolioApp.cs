/*
 * Holds string constants in three groups, marked by the suffixes _Documentos_Lista,
 * _Actividades_Lista and _ListadoNominas; each value equals its constant's name up to the first
 * underscore.
 */
namespace Ralrolio.Evolution.Domain.Entities.AplicacionesRalrolio
{
    public class RalrolioApp
    {
        /// <summary>
        /// Being const, these values are copied into calling assemblies at compile time, so
        /// changing one requires rebuilding every assembly that uses it.
        /// </summary>
        public const string Id_Documentos_Lista = "Id";
        public const string De_Documentos_Lista = "De";
        public const string Para_Documentos_Lista = "Para";
        public const string Mensaje_Documentos_Lista = "Mensaje";
        public const string FechaRe_Documentos_Lista = "FechaRe";
        public const string RowGuidId_Documentos_Lista = "RowGuidId";
        public const string EnviadoRecibido_Documentos_Lista = "EnviadoRecibido";
        public const string InfoAdicional_Documentos_Lista = "InfoAdicional";
        public const string Visto_Documentos_Lista = "Visto";
        public const string DeNif_Documentos_Lista = "DeNif";
        public const string ParaNif_Documentos_Lista = "ParaNif";

        public const string IdActividad_Actividades_Lista = "IdActividad";
        public const string NombreActividad_Actividades_Lista = "NombreActividad";

        /// <summary>
        /// Values keep their exact case, such as NIF here and DeNif above, so case-sensitive
        /// lookups must use them unchanged.
        /// </summary>
        public const string NIF_ListadoNominas = "NIF";
        public const string Nombre_ListadoNominas = "Nombre";
        public const string FechaEnvio_ListadoNominas = "FechaEnvio";
    }
}
