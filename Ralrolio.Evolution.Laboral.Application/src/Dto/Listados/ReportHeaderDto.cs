/*
 * Holds the header values shown on a report (company, centre, worker identity, period and a
 * signature image) as plain get/set properties over private fields. Values arrive in one of three
 * ways: the first constructor copies them from a TrabajadorListadoDto, the second sets only
 * company name and period, and the empty one leaves everything for callers to assign property by
 * property. No property validates or transforms its value, so each getter returns exactly what was
 * last assigned. Fields that the chosen constructor does not fill keep their defaults: null for
 * strings and the byte array, zero for the ints and DateTime.MinValue for Fecha.
 */
using Ralrolio.Core.Application.Dto.Base;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ReportHeaderDto
    {
        private string periodo;
        private DateTime fecha;
        private int ejercicio;
        /// <summary>
        /// The explicit null initializer matches the default every reference field gets, so strings
        /// such as periodo or contrato also start null.
        /// </summary>
        private string nombreEmpresa = null;
        private string nifEmpresa = null;
        private string codigoEmpresa = null;
        private string ccc = null;
        private string nombreCentro = null;
        private string nombreCategoriaDepartamento = null;
        private string nifTrabajador = null;
        private string naf = null;
        private string codigoTrabajador = null;
        private string contrato;
        /// <summary>
        /// The property stores and returns the same array reference, so changes to the array's
        /// bytes are seen by every holder of this header.
        /// </summary>
        private byte[] firmaEmpresa;
        /// <summary>
        /// Unset ids read as 0; Departamento_Id is not assigned by any constructor here.
        /// </summary>
        private int empresa_Id;
        private int departamento_Id;
        private int centro_Id;
        private int trabajador_Id;
        private string nombreTrabajador;
        private string nombre;
        private string apellido;
        private string segundoApellido;

        /// <summary>
        /// Copies the worker's company, centre and identity data field by field; a null trabajador
        /// throws on the first property read. Periodo, Fecha, Ejercicio, Nombre, Departamento_Id
        /// and NombreCategoriaDepartamento are not filled here and keep their defaults.
        /// </summary>
        public ReportHeaderDto(TrabajadorListadoDto trabajador)
        {
            NombreEmpresa = trabajador.Empresa;
            NombreCentro = trabajador.Centro;
            CCC = trabajador.CCC;
            NombreTrabajador = trabajador.NombreCompleto;
            Apellido = trabajador.Apellido;
            SegundoApellido = trabajador.SegundoApellido;
            NifEmpresa = trabajador.CifEmpresa;
            NAF = trabajador.NAF;
            Contrato = trabajador.TipoContrato;
            FirmaEmpresa = trabajador.FirmaEmpresa;
            NifTrabajador = trabajador.NifCif;
            CodigoTrabajador = trabajador.CodigoTrabajador;
            CodigoEmpresa = trabajador.CodigoEmpresa;
            this.Empresa_Id = trabajador.IdEmpresa;
            // The explicit cast reads Id as declared on BaseDtoWithTypeId<int>, so a member named
            // Id that the derived type might hide is not used.
            this.Trabajador_Id = ((BaseDtoWithTypeId<int>)trabajador).Id;
            this.Centro_Id = trabajador.IdCentro;
        }

        /// <summary>
        /// Every field keeps its default until callers set properties afterwards.
        /// </summary>
        public ReportHeaderDto() { }

        /// <summary>
        /// Only the two header texts are set; every id stays 0 and the worker fields stay null.
        /// </summary>
        public ReportHeaderDto(string nombreEmpresa, string periodo) 
        {
            this.NombreEmpresa = nombreEmpresa;
            this.Periodo = periodo;
        }

        public string Periodo
        {
            get
            {
                return periodo;
            }

            set
            {
                periodo = value;
            }
        }

        /// <summary>
        /// Being a value type, an unset Fecha reads as DateTime.MinValue rather than null, so "not
        /// set" can only be detected by comparing against that value.
        /// </summary>
        public DateTime Fecha
        {
            get
            {
                return fecha;
            }

            set
            {
                fecha = value;
            }
        }

        /// <summary>
        /// Reads 0 unless assigned, since no constructor sets it.
        /// </summary>
        public int Ejercicio
        {
            get { return ejercicio; }
            set { ejercicio = value; }
        }

        public string NombreEmpresa
        {
            get
            {
                return nombreEmpresa;
            }

            set
            {
                nombreEmpresa = value;
            }
        }

        public string NifEmpresa
        {
            get
            {
                return nifEmpresa;
            }

            set
            {
                nifEmpresa = value;
            }
        }

        public string CodigoEmpresa
        {
            get
            {
                return codigoEmpresa;
            }

            set
            {
                codigoEmpresa = value;
            }
        }

        public string CCC
        {
            get
            {
                return ccc;
            }

            set
            {
                ccc = value;
            }
        }

        public string NombreCentro
        {
            get
            {
                return nombreCentro;
            }

            set
            {
                nombreCentro = value;
            }
        }

        /// <summary>
        /// Only filled through this setter; neither value-taking constructor assigns it.
        /// </summary>
        public string NombreCategoriaDepartamento
        {
            get
            {
                return nombreCategoriaDepartamento;
            }

            set
            {
                nombreCategoriaDepartamento = value;
            }
        }

        public string NifTrabajador
        {
            get
            {
                return nifTrabajador;
            }

            set
            {
                nifTrabajador = value;
            }
        }

        public string NAF
        {
            get
            {
                return naf;
            }

            set
            {
                naf = value;
            }
        }

        public string CodigoTrabajador
        {
            get
            {
                return codigoTrabajador;
            }

            set
            {
                codigoTrabajador = value;
            }
        }

        public string Contrato
        {
            get
            {
                return contrato;
            }

            set
            {
                contrato = value;
            }
        }

        public byte[] FirmaEmpresa
        {
            get
            {
                return firmaEmpresa;
            }

            set
            {
                firmaEmpresa = value;
            }
        }

        public int Empresa_Id
        {
            get
            {
                return empresa_Id;
            }

            set
            {
                empresa_Id = value;
            }
        }

        public int Departamento_Id
        {
            get
            {
                return departamento_Id;
            }

            set
            {
                departamento_Id = value;
            }
        }

        public int Centro_Id
        {
            get
            {
                return centro_Id;
            }

            set
            {
                centro_Id = value;
            }
        }

        public int Trabajador_Id
        {
            get
            {
                return trabajador_Id;
            }

            set
            {
                trabajador_Id = value;
            }
        }

        /// <summary>
        /// Receives the full name from the copy constructor, while Apellido and SegundoApellido are
        /// copied separately, so both forms are available to the report.
        /// </summary>
        public string NombreTrabajador
        {
            get
            {
                return nombreTrabajador;
            }

            set
            {
                nombreTrabajador = value;
            }
        }

        /// <summary>
        /// No constructor assigns Nombre, so it stays null unless set directly, even when
        /// NombreTrabajador is filled.
        /// </summary>
        public string Nombre
        {
            get
            {
                return nombre;
            }

            set
            {
                nombre = value;
            }
        }

        public string Apellido
        {
            get
            {
                return apellido;
            }

            set
            {
                apellido = value;
            }
        }

        public string SegundoApellido
        {
            get
            {
                return segundoApellido;
            }

            set
            {
                segundoApellido = value;
            }
        }
    }
}
