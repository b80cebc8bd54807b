/*
 * Seeds the TipoCausaBajaCertEmpresa table with a fixed list of 34 leave causes for the company
 * certificate, each built by TipoCausaBajaCertEmpresaFactory from a TipoCausaBajaCertEmpresaEnum
 * value. Unlike the Cendar seeding, there is no range over the enum: only the members named in the
 * list are stored, so a new enum member is not seeded until it is added here. The entities are
 * added to the context in one call and written by one SaveChanges.
 */
using Ralrolio.Evolution.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System.Collections.Generic;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Has no fields; each call to Populate works only on the context it receives.
    /// </summary>
    public class TipoCausaBajaCertEmpresaPopulater : IPopulater
    {
        /// <summary>
        /// Inserts without checking what the table already holds, so it expects an empty table; a
        /// rerun adds the same 34 causes again unless the database refuses them.
        /// </summary>
        public void Populate<TContext>(TContext context) where TContext : DbContext
        {
            // Reports progress before building the list, so the message appears even when creation
            // or saving fails.
            PublisherInicioViewMessage.Send("Rellenando tipos de baja Cert Empresa...");

            // Every member named here ends in _Informativa, and the list order is only the order
            // in which the entities are added; nothing here derives a value from a position. One
            // member name contains an accented letter, which C# accepts in identifiers, so this
            // file must be read with the same encoding as the enum's declaration for the name to
            // match. A member listed twice would be created and inserted twice.
            IList<TipoCausaBajaCertEmpresa> tiposCausaBaja = new List<TipoCausaBajaCertEmpresa>()
            {
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_MATRIMONIO_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_BAJAINCAPACIDADVARONR_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_ENFERMOAYUDADOPORFAMILIA_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_ENFERMOENPROHIBICIONVGA_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_ENFERMOENCASAPORCONDIC_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_ENFERMORECLUIDO_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_HOSPITALIZADACESREÁREA_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_HOSPITALIZADA_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_PARTOLACT_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_PREPARTOADEL_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.ATR_RIESGOEMBARAZADA_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.BAJAMENOR18DES_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.BAJAMENOR18DESSANPER_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_BAJINJUST_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_DESPIDO_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_TERMINCONTRATO_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.CONTRATO_NO_TEMPORAL_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.INICIO_JUBILACION_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_DEFUNCION_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_DIROPE_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_ECSEDE_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_ECUENTA_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_ENFERMOYCUIDACIOINFANT_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_ENFERMOYCUIDAMAYOR_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.CONTRATO_TEMPORAL_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.IT_INAEM_DESPIDO_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.IT_INAEM_DIR_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.IT_INAEM_ERESIDUA_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.IT_INAEM_TERMINACION_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.FIN_INCAPACIDAD_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.FIN_JUBILACION_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_EXCEDENCIA_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_SUSPENSION_Informativa),
                TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.AT_OTRAS_Informativa)
            };
            
            // AddRange marks all 34 entities as Added together; nothing reaches the database yet.
            context.Set<TipoCausaBajaCertEmpresa>().AddRange(tiposCausaBaja);
            // SaveChanges writes every row in one Entity Framework transaction, so a failure on
            // any of them stores none and the exception propagates to the caller.
            context.SaveChanges();
        }
    }
}
