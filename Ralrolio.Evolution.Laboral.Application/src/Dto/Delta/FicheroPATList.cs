/*
 * Holds one flat row of company and worker data: company and labour-company ids, company name,
 * worker code and id, record id and number, worker name, NAF, three dates, a state and a selection
 * flag. Unlike the BaseDto types beside it, it has no base class, no serialization attributes and
 * no change notifications. Every property is therefore a plain read and write of its field.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Delta
{
    public class FicheroPATList
    {
        #region Campos

        private int idEmpresa;
        private int idEmpresaLaboral;
        private string nombreEmpresa;
        private string codigoTrabajador;
        private int idTrabajador;
        private int idFicha;
        private int numeroFicha;
        private string nombreTrabajador;
        private string naf;
        private DateTime fechaAct;
        private DateTime fechaBaja;
        private DateTime? fechaAlta;
        private EstadoEnum estado;
        private bool isSelected;

        #endregion

        #region Propiedades

        public FicheroPATList() { }

        /// <summary>
        /// The equality check only skips a redundant write, and with no notification attached it
        /// behaves like plain assignment.
        /// </summary>
        public int IdEmpresa
        {
            get { return idEmpresa; }
            set
            {
                if (value != idEmpresa)
                {
                    idEmpresa = value;
                }
            }
        }

        public int IdEmpresaLaboral { get => idEmpresaLaboral; set => idEmpresaLaboral = value; }
        public string NombreEmpresa { get => nombreEmpresa; set => nombreEmpresa = value; }
        public string CodigoTrabajador { get => codigoTrabajador; set => codigoTrabajador = value; }
        public int IdTrabajador { get => idTrabajador; set => idTrabajador = value; }
        public int IdFicha { get => idFicha; set => idFicha = value; }
        public int NumeroFicha { get => numeroFicha; set => numeroFicha = value; }
        public string NombreTrabajador { get => nombreTrabajador; set => nombreTrabajador = value; }
        public string NAF { get => naf; set => naf = value; }
        public DateTime FechaAct { get => fechaAct; set => fechaAct = value; }
        /// <summary>
        /// FechaBaja is not nullable, so an unset value reads as DateTime.MinValue, whereas
        /// FechaAlta can hold null.
        /// </summary>
        public DateTime FechaBaja { get => fechaBaja; set => fechaBaja = value; }
        public DateTime? FechaAlta { get => fechaAlta; set => fechaAlta = value; }
        public EstadoEnum Estado { get => estado; set => estado = value; }
        /// <summary>
        /// A selection flag stored alongside the data, and nothing in this class reads it.
        /// </summary>
        public bool IsSelected { get => isSelected; set => isSelected = value; }

        #endregion
    }
}
