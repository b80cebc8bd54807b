using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Evolution.Domain.Factories.Configuracion;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters
{
    /// <summary>
    /// The common preferences (no company) with the folders the printouts and company certificates
    /// are written to: Ralrolio\Informes and Ralrolio\CertificadosEmpresa under the user's documents.
    /// A folder already set is kept.
    /// </summary>
    public class PreferenciaPopulater : IPopulater
    {
        public void Populate<TContext>(TContext context) where TContext : DbContext
        {
            var preferencia = context.Set<Preferencia>().FirstOrDefault(x => x.Empresa == null);
            if (preferencia == null)
            {
                preferencia = PreferenciaFactory.CreatePreferencia();
                context.Set<Preferencia>().Add(preferencia);
            }
            string raiz = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Ralrolio");
            if (string.IsNullOrEmpty(preferencia.RutaInformes))
                preferencia.RutaInformes = Directory.CreateDirectory(Path.Combine(raiz, "Informes")).FullName;
            if (string.IsNullOrEmpty(preferencia.RutaCertificadosEmpresa))
                preferencia.RutaCertificadosEmpresa = Directory.CreateDirectory(Path.Combine(raiz, "CertificadosEmpresa")).FullName;
            context.SaveChanges();
        }
    }
}
