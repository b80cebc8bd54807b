/*
 * Holds a payroll detail report: a list of worker rows, each with its own payroll concept lines,
 * plus a company-level list of the concepts shown as report rows. Concepts are matched between the
 * two levels by NombreCS. After the data is filled in, callers can prune it: EliminarLineasVacias
 * removes concepts that are empty for every worker, both from the company list and from each
 * worker. EliminarTrabajadoresSinDatos and EliminarDepartamentosSinDatos remove worker rows whose
 * concept amounts are all zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoDetalleNominaDto : ReportHeaderDto
    {
        public ListadoDetalleNominaDto()
        {
            this.Trabajadores = new List<ListadoTrabajadoresDetalleNominaDto>();
            this.ListaCSEmpresa = new List<ConceptoDetalleNomina>();
        }

        public ListadoDetalleNominaDto(TrabajadorListadoDto trabajador)
            : base(trabajador)
        {
            this.Trabajadores = new List<ListadoTrabajadoresDetalleNominaDto>();
            this.ListaCSEmpresa = new List<ConceptoDetalleNomina>();
        }

        public DateTime FechaHoy { get; set; }
        public IList<ConceptoDetalleNomina> ListaCSEmpresa { get; set; }
        public IList<ListadoTrabajadoresDetalleNominaDto> Trabajadores { get; set; }

        /// <summary>
        /// Removing an entry shifts the later ones down by one, so i is stepped back to recheck the
        /// same index.
        /// </summary>
        public void EliminarLineasVacias()
        {
            for (int i = 0; i < ListaCSEmpresa.Count; i++)
            {
                if (AreAllLineasConceptoVacias(ListaCSEmpresa[i]))
                {
                    EliminarLinea(ListaCSEmpresa[i]);
                    i--;
                }
            }
        }

        /// <summary>
        /// Removes from each worker only the first line whose NombreCS matches the concept, then
        /// drops the concept from the company list.
        /// </summary>
        private void EliminarLinea(ConceptoDetalleNomina concepto)
        {
           foreach (ListadoTrabajadoresDetalleNominaDto trabajador in Trabajadores)
                trabajador.ListaCSTrabajador.Remove(trabajador.ListaCSTrabajador.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault());

            ListaCSEmpresa.Remove(concepto);
        }

        /// <summary>
        /// Returns false as soon as any worker has a matching line with a non-zero amount. It also
        /// returns false if any worker has one of the two named cost lines, even with a zero
        /// amount, so those rows are always kept. With no workers, it returns true.
        /// </summary>
        private bool AreAllLineasConceptoVacias(ConceptoDetalleNomina concepto)
        {
            ConceptoDetalleNomina cs; 
           
            foreach (ListadoTrabajadoresDetalleNominaDto trabajador in Trabajadores)
            {
                cs = trabajador.ListaCSTrabajador.Where(x => x.NombreCS == concepto.NombreCS).FirstOrDefault();
                if (cs != null && (cs.Importe != 0 || cs.NombreCS == "Coste TC1" || cs.NombreCS == "TOTAL COSTE EMPRESA" ))              
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The ids are collected first so the list can be changed inside the loop. Each pass
        /// examines only the first row with that id, so if that row has data, later rows sharing
        /// the id are never checked.
        /// </summary>
        public void EliminarDepartamentosSinDatos()
        {
            IList<int> departamentos = this.Trabajadores.Select(x => x.IdDepartamento).ToList();
            foreach (int id in departamentos)
            {
                ListadoTrabajadoresDetalleNominaDto departamento = this.Trabajadores.Where(x => x.IdDepartamento == id).FirstOrDefault();
                if (departamento != null)
                {
                    if (trabajadorSinDatos(departamento))
                        this.Trabajadores.Remove(departamento);
                }
            }
        }

        /// <summary>
        /// Same pattern as EliminarDepartamentosSinDatos, but keyed by IdTrabajador.
        /// </summary>
        public void EliminarTrabajadoresSinDatos()
        {
            IList<int> trabajadores = this.Trabajadores.Select(x => x.IdTrabajador).ToList();
            foreach (int id in trabajadores)
            {
                ListadoTrabajadoresDetalleNominaDto trabajador = this.Trabajadores.Where(x => x.IdTrabajador == id).FirstOrDefault();
                if (trabajador != null)
                {
                    if (trabajadorSinDatos(trabajador))
                        this.Trabajadores.Remove(trabajador);
                }
            }
        } 

        /// <summary>
        /// True when every concept amount is zero, including when the worker has no lines at all.
        /// </summary>
        private bool trabajadorSinDatos(ListadoTrabajadoresDetalleNominaDto trabajador)
        {
            foreach (ConceptoDetalleNomina cs in trabajador.ListaCSTrabajador)
            {
                if (cs.Importe != 0)
                    return false;
            }
            return true; 
        }
    }

    public class ListadoTrabajadoresDetalleNominaDto
    {
        /// <summary>
        /// Leaves ListaCSTrabajador null; the pruning methods iterate that list, so it must be
        /// assigned before they run.
        /// </summary>
        public ListadoTrabajadoresDetalleNominaDto()
        {
        }

        public ListadoTrabajadoresDetalleNominaDto(string nombre)
        {
            this.NombreTrabajador = nombre;
            this.ListaCSTrabajador = new List<ConceptoDetalleNomina>();
        }

        public ListadoTrabajadoresDetalleNominaDto(string nombre, int id)
        {
            this.NombreTrabajador = nombre;
            this.IdDepartamento = id;
            this.ListaCSTrabajador = new List<ConceptoDetalleNomina>();
        }

        public ListadoTrabajadoresDetalleNominaDto(string nombre, int idDepartamento, int idTrabajador)
        {
            this.NombreTrabajador = nombre;
            this.IdDepartamento = idDepartamento;
            this.IdTrabajador = idTrabajador;
            this.ListaCSTrabajador = new List<ConceptoDetalleNomina>();
        }

        /// <summary>
        /// Full form used when surnames, code and NIF are known; it starts with an empty concept
        /// list.
        /// </summary>
        public ListadoTrabajadoresDetalleNominaDto(string nombre, string apellido, string segundoApellido, int idDepartamento, int idTrabajador, string codigoTrabajador, string nifcif)
        {
            this.NombreTrabajador = nombre;
            this.Apellido = apellido;
            this.SegundoApellido = segundoApellido;
            this.IdDepartamento = idDepartamento;
            this.IdTrabajador = idTrabajador;
            this.CodigoTrabajador = codigoTrabajador;
            this.NifCif = nifcif;
            this.ListaCSTrabajador = new List<ConceptoDetalleNomina>();
        }

        public int IdTrabajador { get; set; }
        public int IdDepartamento { get; set; }
        public string NombreTrabajador { get; set; }
        public string Apellido { get; set; }
        public string SegundoApellido { get; set; }
        public string CodigoTrabajador { get; set; }
        public string NifCif { get; set; }
        public IList<ConceptoDetalleNomina> ListaCSTrabajador { get; set; }
    }

}
