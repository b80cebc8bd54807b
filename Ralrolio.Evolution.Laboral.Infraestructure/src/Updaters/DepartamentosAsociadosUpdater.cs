/*
 * Makes each department linked to a Ficha point to a Departamento of that ficha's own work centre.
 * A link already matching one of the centre's departments by Id is kept. Otherwise a centre
 * department with the same Codigo is reused, or a copy is created and added to the centre.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Factories;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class DepartamentosAsociadosUpdater : IUpdater
    {

        public DateTime UltimaActualizacion => new DateTime(2022, 05, 25, 13, 00, 00);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Loads every Ficha into memory before walking its department links.
            foreach (Ficha ficha in context.Set<Ficha>().ToList())
            {
                if (ficha.Departamentos != null)
                {
                    foreach (DepartamentoAsociado departamentoAsociado in ficha.Departamentos)
                    {
                        Departamento departamento = departamentoAsociado.Departamento;
                        // Null departments are skipped. DatosIdentificacion.CentroTrabajo is
                        // dereferenced without a check, so each ficha reached here needs both.
                        if (departamento != null && !ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Any(x => x.Id == departamento.Id))
                        {
                            // The fallback match is by Codigo only, so the description and dates
                            // of the matched department may differ from the original.
                            Departamento d = ficha.DatosIdentificacion.CentroTrabajo.Departamentos.FirstOrDefault(x => x.Codigo == departamento.Codigo);
                            if (d != null)
                            {
                                departamentoAsociado.Departamento = d;
                            }
                            else
                            {
                                // The copy takes four fields but not the Id, so it is a new
                                // entity. Because it is added to the centre's collection, a later
                                // link with the same Codigo that reaches this centre finds it at
                                // the Codigo lookup.
                                d = DepartamentoFactory.CreateDepartamento();
                                d.Descripcion = departamento.Descripcion;
                                d.Codigo = departamento.Codigo;
                                d.FechaAlta = departamento.FechaAlta;
                                d.FechaUltimaModificacion = departamento.FechaUltimaModificacion;
                                ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Add(d);
                                departamentoAsociado.Departamento = d;
                            }
                        }
                    }
                }
            }
        }
    }
}
