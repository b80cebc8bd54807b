// Stand-in for the maker's advisor-desk portal (AsesorDeskUrl, wsLaboral.asmx) and its accounting service
// (AsesorDeskContabilidadUrl, Evolution.asmx), not the maker's code: the operations the program calls, over what
// it is sent and holds. Each advisory's clients (companies) are registered with their programs, centres,
// agreements, concepts and employees, in memory while it runs; the documents uploaded are written to a folder
// (<advisory>/<client>/<year>/<period>/). Any advisory tax id counts as a contracted advisory. The variable
// incidents of a month are the active concepts of each employee's agreement, with the value the client entered
// on the portal, until the month's download is marked as taken. This stand-in has no entry page: the values are
// the lines of the file variables.csv in its folder, each "advisory tax id;client tax id;year;month;employee's
// payroll id;concept code;value" (the value as the client typed it; a concept with no line comes without one).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Servidores
{
    public class PortalAsesorDesk
    {
        private const string Correcto = "OK";
        private const string NoDadoDeAlta = "El cliente no está dado de alta en la asesoría";

        /// <summary>
        /// The portal's document types: 19 a worker's, 20 a company's.
        /// </summary>
        private static readonly string[] TiposDocumento =
        {
            "Seguros Sociales", "Retenciones", "Contratos", "Resúmenes de Nómina", "Costes de Empresa", "Cuadro de Conceptos Salariales",
            "Nóminas", "Certificados de retención", "Finiquitos", "Atrasos", "Bonus", "Registro retributivo"
        };

        private readonly object bloqueo = new object();
        private readonly Dictionary<string, Cliente> clientes = new Dictionary<string, Cliente>();
        private readonly HashSet<string> descargados = new HashSet<string>();
        private readonly string carpeta;

        public PortalAsesorDesk(string carpeta)
        {
            this.carpeta = carpeta;
            Laboral = new ServicioLaboral(this);
            Contabilidad = new ServicioContabilidad(this);
        }

        public ServicioLaboral Laboral { get; }

        public ServicioContabilidad Contabilidad { get; }

        private class Cliente
        {
            public string Cif, Nombre, Email, Telefono, Movil;
            public readonly HashSet<string> Programas = new HashSet<string>();
            public readonly Dictionary<string, string> Centros = new Dictionary<string, string>();
            public readonly Dictionary<string, string> Convenios = new Dictionary<string, string>();
            public readonly Dictionary<string, DataRow> Conceptos = new Dictionary<string, DataRow>();
            public readonly Dictionary<string, DataRow> Empleados = new Dictionary<string, DataRow>();
        }

        private static string Clave(string cifAsesoria, string cifCliente)
        {
            return (cifAsesoria ?? string.Empty).Trim().ToUpperInvariant() + "|" + (cifCliente ?? string.Empty).Trim().ToUpperInvariant();
        }

        private Cliente Buscar(string cifAsesoria, string cifCliente)
        {
            Cliente cliente;
            return clientes.TryGetValue(Clave(cifAsesoria, cifCliente), out cliente) ? cliente : null;
        }

        /// <summary>
        /// Registers a client of the advisory (or updates it) with the program given.
        /// </summary>
        private string Alta(string cifAsesoria, string cifCliente, string programa, string nombre, string email, string telefono, string movil)
        {
            if (string.IsNullOrWhiteSpace(cifAsesoria) || string.IsNullOrWhiteSpace(cifCliente))
                return "El NIF de la asesoría y el del cliente son obligatorios";
            lock (bloqueo)
            {
                var cliente = Buscar(cifAsesoria, cifCliente) ?? (clientes[Clave(cifAsesoria, cifCliente)] = new Cliente { Cif = cifCliente.Trim() });
                cliente.Nombre = nombre;
                cliente.Email = email;
                cliente.Telefono = telefono;
                cliente.Movil = movil;
                if (!string.IsNullOrEmpty(programa))
                    cliente.Programas.Add(programa);
                return Correcto;
            }
        }

        private string Baja(string cifAsesoria, string cifCliente, string programa)
        {
            lock (bloqueo)
            {
                var cliente = Buscar(cifAsesoria, cifCliente);
                if (cliente == null)
                    return NoDadoDeAlta;
                cliente.Programas.Remove(programa);
                return Correcto;
            }
        }

        /// <summary>
        /// Runs <paramref name="accion"/> on a registered client, else answers that it is not.
        /// </summary>
        private string ConCliente(string cifAsesoria, string cifCliente, Action<Cliente> accion)
        {
            lock (bloqueo)
            {
                var cliente = Buscar(cifAsesoria, cifCliente);
                if (cliente == null)
                    return NoDadoDeAlta;
                accion(cliente);
                return Correcto;
            }
        }

        private string Guardar(string cifAsesoria, string cifCliente, string ejercicio, string periodo, string nombre, byte[] contenido)
        {
            return ConCliente(cifAsesoria, cifCliente, c =>
            {
                var destino = Path.Combine(carpeta, cifAsesoria.Trim(), c.Cif, ejercicio ?? string.Empty, periodo ?? string.Empty);
                Directory.CreateDirectory(destino);
                File.WriteAllBytes(Path.Combine(destino, Path.GetFileName(nombre)), contenido ?? new byte[0]);
            });
        }

        /// <summary>
        /// The values of variables.csv for a client's month (<paramref name="mes"/>: advisory|client|year|month),
        /// by employee's payroll id|concept code.
        /// </summary>
        private Dictionary<string, string> Valores(string mes)
        {
            var valores = new Dictionary<string, string>();
            var fichero = Path.Combine(carpeta, "variables.csv");
            if (!File.Exists(fichero))
                return valores;
            foreach (var linea in File.ReadAllLines(fichero))
            {
                var campos = linea.Split(';').Select(c => c.Trim()).ToArray();
                if (campos.Length == 7 && Clave(campos[0], campos[1]) + "|" + campos[2].TrimStart('0') + "|" + campos[3].TrimStart('0') == mes)
                    valores[campos[4] + "|" + campos[5]] = campos[6];
            }
            return valores;
        }

        private static DataTable Tabla(string nombre, params string[] columnas)
        {
            var tabla = new DataTable(nombre);
            foreach (var columna in columnas)
                tabla.Columns.Add(columna, typeof(string));
            return tabla;
        }

        private static string Valor(DataRow fila, string columna)
        {
            return fila.Table.Columns.Contains(columna) && !fila.IsNull(columna) ? Convert.ToString(fila[columna]) : null;
        }

        /// <summary>
        /// The payroll operations (wsLaboral.asmx).
        /// </summary>
        public class ServicioLaboral
        {
            private readonly PortalAsesorDesk portal;

            public ServicioLaboral(PortalAsesorDesk portal)
            {
                this.portal = portal;
            }

            public string Asesoria_Estado(string cifAsesoria)
            {
                return string.IsNullOrWhiteSpace(cifAsesoria) ? "0" : "1";
            }

            public string Cliente_AltaCompleto(string codPrograma, string cifAsesoria, string cifCliente, string razonSocial, string email, string direccion, string codigoPostal,
                string poblacion, string provincia, string telefono, string movil, string fax, int idGrupo, string contacto, string cargo, string emailContacto,
                string telefonoContacto, string movilContacto, string usuario, string clave)
            {
                return portal.Alta(cifAsesoria, cifCliente, codPrograma, razonSocial, email, telefono, movil);
            }

            public string Cliente_AltaPrograma(string codPrograma, string cifAsesoria, string cifCliente)
            {
                return portal.ConCliente(cifAsesoria, cifCliente, c => c.Programas.Add(codPrograma));
            }

            public string Cliente_BajaPrograma(string codPrograma, string cifAsesoria, string cifCliente)
            {
                return portal.Baja(cifAsesoria, cifCliente, codPrograma);
            }

            public DataTable Cliente_Lista(string cifAsesoria)
            {
                var tabla = Tabla("Clientes", "NIFCIF", "Nombre", "Telefono", "Movil", "Mail", "Programas");
                lock (portal.bloqueo)
                    foreach (var cliente in portal.clientes.Where(c => c.Key.StartsWith(Clave(cifAsesoria, string.Empty))).Select(c => c.Value))
                        tabla.Rows.Add(cliente.Cif, cliente.Nombre, cliente.Telefono, cliente.Movil, cliente.Email, string.Join(",", cliente.Programas.OrderBy(p => p)));
                return tabla;
            }

            /// <summary>
            /// The advisory's clients: registered (contracted) and with some program (active).
            /// </summary>
            public DataTable Cliente_Datos(string cifAsesoria)
            {
                var tabla = Tabla("Asesoria", "Contratados", "Activos");
                lock (portal.bloqueo)
                {
                    var suyos = portal.clientes.Where(c => c.Key.StartsWith(Clave(cifAsesoria, string.Empty))).Select(c => c.Value).ToList();
                    tabla.Rows.Add(suyos.Count.ToString(), suyos.Count(c => c.Programas.Count > 0).ToString());
                }
                return tabla;
            }

            public string CentroTrabajo_Grabar(string cifAsesoria, string cifCliente, string codigoCentro, string nombreCentro, int activo)
            {
                return portal.ConCliente(cifAsesoria, cifCliente, c => { if (activo == 1) c.Centros[codigoCentro] = nombreCentro; else c.Centros.Remove(codigoCentro); });
            }

            public string Convenio_Grabar(string cifAsesoria, string cifCliente, string codigoConvenio, string nombreConvenio, int activo)
            {
                return portal.ConCliente(cifAsesoria, cifCliente, c => { if (activo == 1) c.Convenios[codigoConvenio] = nombreConvenio; else c.Convenios.Remove(codigoConvenio); });
            }

            /// <summary>
            /// Each row a concept of a client's agreement (CIFAsesoria, CIFCliente, CodigoConvenio, Codigo, Activo...).
            /// </summary>
            public DataTable Concepto_Grabar(DataTable conceptos)
            {
                var resultado = Tabla("Resultado", "Codigo", "CodigoConcepto", "Mensaje");
                foreach (DataRow fila in conceptos.Rows)
                {
                    var mensaje = portal.ConCliente(Valor(fila, "CIFAsesoria"), Valor(fila, "CIFCliente"),
                        c => c.Conceptos[Valor(fila, "CodigoConvenio") + "|" + Valor(fila, "Codigo")] = fila);
                    resultado.Rows.Add(Valor(fila, "Codigo"), Valor(fila, "Codigo"), mensaje);
                }
                return resultado;
            }

            /// <summary>
            /// Each row an employee of a client, by its payroll id (IdLaboral).
            /// </summary>
            public DataTable Empleado_Grabar(DataTable empleados)
            {
                var resultado = Tabla("Resultado", "Codigo", "NIFEmpleado", "Plataforma", "IdLaboral", "Mensaje");
                foreach (DataRow fila in empleados.Rows)
                {
                    var mensaje = portal.ConCliente(Valor(fila, "CIFAsesoria"), Valor(fila, "CIFCliente"), c => c.Empleados[Valor(fila, "IdLaboral")] = fila);
                    resultado.Rows.Add(Valor(fila, "Codigo"), Valor(fila, "NIFEmpleado"), "asesorDESK", Valor(fila, "IdLaboral"), mensaje);
                }
                return resultado;
            }

            public DataTable Documentos_ListaTipos(string cifAsesoria, int idTipo)
            {
                var tabla = Tabla("Tipos", "IdTipo", "Nombre", "Orden");
                for (int i = 0; i < TiposDocumento.Length; i++)
                    tabla.Rows.Add((idTipo * 100 + i).ToString(), TiposDocumento[i], i.ToString());
                return tabla;
            }

            public string Documentos_NuevoLaboralEmpleado(string cifAsesoria, string cifCliente, string titulo, string nombreFichero, string extension, byte[] fichero,
                int idTipo, string ejercicio, string periodo, int idEmpleado)
            {
                lock (portal.bloqueo)
                {
                    var cliente = portal.Buscar(cifAsesoria, cifCliente);
                    if (cliente != null && !cliente.Empleados.ContainsKey(idEmpleado.ToString()))
                        return "El empleado " + idEmpleado + " no está dado de alta en el cliente";
                }
                return portal.Guardar(cifAsesoria, cifCliente, ejercicio, periodo, nombreFichero + "." + extension, fichero);
            }

            public string Documentos_NuevoLaboralEmpresa(string cifAsesoria, string cifCliente, string titulo, string nombreFichero, string extension, byte[] fichero,
                int idTipo, string ejercicio, string periodo, string codigoCentro)
            {
                return portal.Guardar(cifAsesoria, cifCliente, ejercicio, periodo, nombreFichero + "." + extension, fichero);
            }

            public string Documentos_NuevoLaboralEmpresaNominas(string cifAsesoria, string cifCliente, string tituloComprimido, string nombreComprimido, byte[] comprimido,
                string tituloPdf, string nombrePdf, byte[] pdf, double liquidoTotal, double segurosSociales, string ejercicio, string periodo, string codigoCentro)
            {
                var resultado = portal.Guardar(cifAsesoria, cifCliente, ejercicio, periodo, nombreComprimido, comprimido);
                return resultado == Correcto ? portal.Guardar(cifAsesoria, cifCliente, ejercicio, periodo, nombrePdf, pdf) : resultado;
            }

            /// <summary>
            /// The month's variable incidents of a client: each employee with each active concept of its agreement,
            /// under the month's download id, until that download is marked as taken.
            /// </summary>
            public DataTable VariablesIncidenciasMes_Lista(string cifAsesoria, string cifCliente, int mes, int anyo)
            {
                var tabla = Tabla("ConceptosVariables", "IdDescarga", "IdLaboralEmpleado", "CodigoConvenio", "CodigoCentroTrabajo", "CodigoConcepto", "ValorIntroducido");
                var descarga = Clave(cifAsesoria, cifCliente) + "|" + anyo + "|" + mes;
                lock (portal.bloqueo)
                {
                    var cliente = portal.Buscar(cifAsesoria, cifCliente);
                    if (cliente == null || portal.descargados.Contains(descarga))
                        return tabla;
                    var valores = portal.Valores(descarga);
                    foreach (var empleado in cliente.Empleados.Values)
                        foreach (var concepto in cliente.Conceptos.Values.Where(c => Valor(c, "Activo") == "1" && Valor(c, "CodigoConvenio") == Valor(empleado, "CodigoConvenio")))
                        {
                            string valor;
                            valores.TryGetValue(Valor(empleado, "IdLaboral") + "|" + Valor(concepto, "Codigo"), out valor);
                            tabla.Rows.Add(descarga, Valor(empleado, "IdLaboral"), Valor(concepto, "CodigoConvenio"), Valor(empleado, "CodigoCentroTrabajo"), Valor(concepto, "Codigo"), valor);
                        }
                }
                return tabla;
            }

            public string VariablesIncidenciasMes_MarcarDescargado(DataTable descargas)
            {
                lock (portal.bloqueo)
                    foreach (DataRow fila in descargas.Rows)
                        portal.descargados.Add(Valor(fila, "IdDescarga"));
                return Correcto;
            }
        }

        /// <summary>
        /// The accounting service's client operations (Evolution.asmx), on the same clients.
        /// </summary>
        public class ServicioContabilidad
        {
            private readonly PortalAsesorDesk portal;

            public ServicioContabilidad(PortalAsesorDesk portal)
            {
                this.portal = portal;
            }

            public string Cliente_AltaCompleto(string codConex, string codigoPrograma, string nifAsesoria, string nifCliente, string nombreCliente, string emailCliente,
                string domicilioCliente, string codigoPostalCliente, string poblacionCliente, string provinciaCliente, string telefonoCliente, string movilCliente,
                string faxCliente, int division, int subdivision)
            {
                return portal.Alta(nifAsesoria, nifCliente, codigoPrograma, nombreCliente, emailCliente, telefonoCliente, movilCliente);
            }

            public string Cliente_BajaPrograma(string codConex, string codigoPrograma, string nifAsesoria, string nifCliente)
            {
                return portal.Baja(nifAsesoria, nifCliente, codigoPrograma);
            }

            /// <summary>
            /// The advisory's activities (the division a client is registered under): none are held.
            /// </summary>
            public DataSet Actividades_Lista(string tipo, string nifAsesoria)
            {
                var actividades = new DataSet("Actividades");
                actividades.Tables.Add(new DataTable("Actividad"));
                actividades.Tables[0].Columns.Add("IdActividad", typeof(int));
                return actividades;
            }
        }
    }
}
