/*
 * Describes one tax form for a fiscal year: a description, whether it is to be filed, and three
 * separate periodicity flags. The monthly, quarterly and annual flags are not kept exclusive, so
 * any mix can be stored.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales
{
    public class ModeloAPresentar: Entity
    {
        public ModeloAPresentar() {}

        private String descripcion;
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
        
        private bool aPresentar;
        public bool APresentar
        {
            get { return aPresentar; }
            set { aPresentar = value; }
        }

        private bool esMensual;
        public bool EsMensual
        {
            get { return esMensual; }
            set { esMensual = value; }
        }

        private bool esTrimestral;
        public bool EsTrimestral
        {
            get { return esTrimestral; }
            set { esTrimestral = value; }
        }

        private bool esAnual;
        public bool EsAnual
        {
            get { return esAnual; }
            set { esAnual = value; }
        }

        /// <summary>
        /// Shows only the description; a null Descripcion formats as an empty string rather than
        /// throwing.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", Descripcion);
        }
    }
}
