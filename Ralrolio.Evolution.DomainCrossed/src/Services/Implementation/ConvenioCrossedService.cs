using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Notificaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.DomainCrossed.Services.Implementation
{
    /// <summary>
    /// Work on the agreements that crosses the suite's notifications (in the suite's domain) and
    /// the labour module's agreements.
    /// </summary>
    public class ConvenioCrossedService
    {
        public ConvenioCrossedService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
        {
            RepositoryFactory = repositoryFactory;
            TypeAdapter = typeAdapter;
        }

        protected IRepositoryFactory RepositoryFactory { get; private set; }

        protected ITypeAdapter TypeAdapter { get; private set; }

        /// <summary>
        /// Gives the user one agreement notification for every agreement a company applies that
        /// has expired (its FechaCaducidad is past); an agreement already notified to the user is
        /// not notified again.
        /// </summary>
        public void ManagmentNotificacionesConvenio(int userId)
        {
            RalrolioUser user = RepositoryFactory.GetById<RalrolioUser>(userId);
            if (user == null) return;

            DateTime hoy = DateTime.Today;
            List<ConvenioEmpresa> caducados = RepositoryFactory.GetAll<ConvenioEmpresa>()
                .Where(c => c.FechaCaducidad != null && c.FechaCaducidad < hoy).ToList();
            var notificadas = new HashSet<string>(RepositoryFactory.GetAll<Notificacion>()
                .Where(n => n.RalrolioUser.Id == userId && n.TipoNotificacion == TipoNotificacionEnum.Convenio)
                .Select(n => n.Descripcion));

            foreach (ConvenioEmpresa convenio in caducados)
            {
                string descripcion = string.Format("Convenio {0} {1} caducado el {2:dd/MM/yyyy}", convenio.Codigo, convenio.Descripcion, convenio.FechaCaducidad);
                if (!notificadas.Add(descripcion)) continue;
                RepositoryFactory.SaveOrUpdate(new Notificacion
                {
                    Descripcion = descripcion,
                    TipoNotificacion = TipoNotificacionEnum.Convenio,
                    RalrolioUser = user,
                    Leido = false,
                    Fecha = DateTime.Now
                });
            }
        }
    }
}
