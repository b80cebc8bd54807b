/*
 * Fills default letter texts on EmpresaLaboral records. The settlement letter text is set when
 * blank. The end-of-contract notice is set when it is blank or contains "Vd " with a trailing
 * space. All company Ids are read first. Each company is then re-queried with those conditions and
 * saved individually. The notice template carries bracketed placeholders such as
 * [FechaFinContrato] and [CausaDeBaja].
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class TextoPlantillaUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2018, 4, 25, 10, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Empresas con texto de carta finiquito en blanco, inicializamos la variable con el texto estandar
            foreach (int id in context.Set<EmpresaLaboral>().Select(x => x.Id).ToList<int>())
            {
                // The filter returns a company only if at least one field needs changing;
                // otherwise the result is null and no save happens.
                EmpresaLaboral EmpresaLaboral = context.Set<EmpresaLaboral>().Where(x => x.Id == id && (string.IsNullOrEmpty(x.TextoCartaFiniquito)
                    || string.IsNullOrEmpty(x.TextoNotificacionFinContrato) || x.TextoNotificacionFinContrato.Contains("Vd "))).FirstOrDefault();
                if (EmpresaLaboral != null)
                {
                    // The conditions are re-tested per field so a company qualifying for one text
                    // keeps its other, already valid text.
                    if(string.IsNullOrEmpty(EmpresaLaboral.TextoCartaFiniquito))
                        EmpresaLaboral.TextoCartaFiniquito = "\t El suscrito trabajador cesa en la prestación de sus servicios por cuenta de la empresa y recibe en este acto la liquidación de sus partes proporcionales en la cuantía y detalle que se expresan al pie, con cuyo percibo reconoce hallarse saldado y finiquitado por todos los conceptos con la referida empresa, por lo que se compromete a nada más pedir ni reclamar.";
                    // The new template writes "Vd." with a period, not "Vd " with a space, so
                    // after replacement the text no longer matches and a rerun leaves it
                    // untouched.
                    if (string.IsNullOrEmpty(EmpresaLaboral.TextoNotificacionFinContrato) || EmpresaLaboral.TextoNotificacionFinContrato.Contains("Vd "))
                        EmpresaLaboral.TextoNotificacionFinContrato = "\tEl próximo día [FechaFinContrato], por el motivo de [CausaDeBaja], finaliza el contrato de trabajo [DescripcionContrato], suscrito con Vd. en fecha [FechaInicio]. \r\n\r\nEn cumplimiento de las disposiciones vigentes aplicables, se le notifica que con dicha fecha quedará rescindida a todos los efectos legales su relación laboral con esta empresa, causando baja en la misma. \r\n\r\nAsimismo se adjunta la propuesta de finiquito realizada con los datos y previsiones del día de hoy.";
                    
                    // Saving per company commits each change on its own. An exception stops the
                    // loop with earlier companies already saved.
                    context.SaveChanges();
                }
            }
        }
    }
}
