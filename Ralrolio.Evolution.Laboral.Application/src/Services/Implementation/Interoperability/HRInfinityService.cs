/*
 * Builds HR data blocks from workers and their contract records, posts them as JSON to a remote
 * HTTP API, polls that API for per-record outcomes, and keeps absence rows that are written out to
 * a CSV file. Each outbound block covers one company and carries a timestamp SND_ID. The
 * HRInfinity rows saved with that SND_ID move from Pendiente to Enviado or Erroneo when Send reads
 * the reply. StateRegisters later moves Enviado rows to Conforme or Erroneo by querying the API
 * log for the same SND_ID, so PreLoad or SendRegisters must run first. The absence methods keep
 * one HRInfinityAbsentismo row per IT variation, holding a semicolon-separated record that
 * CreateFileAbsentismo rewrites with external codes before writing it out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Formatting;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Interoperability;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Domain;
using System.Configuration;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Newtonsoft.Json;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Interoperability
{
    /// <summary>
    /// The only instance state is the repository factory; the settings and the HTTP client below
    /// are static and shared by every instance.
    /// </summary>
    public class HRInfinityService: IHRInfinityService, ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// Settings are read once from appSettings when the type is first used, and a missing key
        /// leaves the field null. User and Pwd go into every Head this class builds, and User is
        /// also passed as the sender of the error mails.
        /// </summary>
        public static string User = ConfigurationManager.AppSettings["User"];
        public static string Pwd = ConfigurationManager.AppSettings["Pwd"];
        /// <summary>
        /// Recipient of the error mails sent from StateRegisters and Send.
        /// </summary>
        public static string ToEmail = ConfigurationManager.AppSettings["ToEmail"];
        /// <summary>
        /// Base address of the remote API; while it is null or empty the Client property returns
        /// null, and both Send and StateRegisters throw.
        /// </summary>
        public static string Uri = ConfigurationManager.AppSettings["Uri"];
        /// <summary>
        /// Folder in which CreateFileAbsentismo writes incidencias.csv.
        /// </summary>
        public static string DirectoryPathAbsentismos = ConfigurationManager.AppSettings["DirectoryPathAbsentismos"];

        /// <summary>
        /// Each instance keeps the factory it was constructed with.
        /// </summary>
        private IRepositoryFactory RepositoryFactory { get; set; }
      
        /// <summary>
        /// Every read and write of workers, companies, HRInfinity rows and absence rows goes
        /// through this factory.
        /// </summary>
        public HRInfinityService(IRepositoryFactory repositoryFactory)
        {
            RepositoryFactory = repositoryFactory;
        }

        #region Método Alta y Baja Trabajador
        /// <summary>
        /// Backing field for the shared client; it stays null until Uri has a value.
        /// </summary>
        private static HttpClient client = null;
        public static HttpClient Client
        {
            get
            {
                // Created on the first access that finds a non-empty Uri and reused for every
                // later request; the ten-minute timeout applies to each call made through it.
                if (client == null && !string.IsNullOrEmpty(Uri))
                {
                    client = new HttpClient();
                    client.BaseAddress = new Uri(Uri);
                    client.DefaultRequestHeaders.Accept.Clear();
                    // Requests JSON replies, which ReadAsAsync later parses into the result types.
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.Timeout = TimeSpan.FromMinutes(10);
                }
                return client;
            }
        }

        /// <summary>
        /// Builds one block per company that has qualifying workers, covering each contract record
        /// of the current month, and saves a Pendiente HRInfinity row per record so that Send can
        /// find them later by SND_ID.
        /// </summary>
        private IList<HRInfinityData> PreLoadHRInfinity()
        {
            var result = new List<HRInfinityData>();
            // All companies are loaded first and their workers are queried one company at a time;
            // a company with no matching workers adds nothing to the result.
            foreach (var empresa in RepositoryFactory.GetAll<Domain.Entities.Empresas.EmpresaLaboral>().ToList())
            {
                // Only a null identifier excludes a worker here; an empty string still passes,
                // whereas the absence methods test with IsNullOrEmpty.
                var trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Empresa.Id == empresa.Id && x.Empresa.Empresa.IdentificadorTransacionDatosHRInfinity != null).ToList();
                HRInfinityData hrInfinity = null;
                if (trabajadores != null && trabajadores.Count > 0)
                {
                    // The half-second pause spaces out the timestamps used as SND_ID between
                    // companies; Send and StateRegisters both group rows by that value.
                    Thread.Sleep(500);
                    hrInfinity = new HRInfinityData();
                    // The format gives year, month, day, hour on the 12-hour clock (hh), minutes,
                    // seconds and four fractional digits, 18 characters in all.
                    var sndID = DateTime.Now.ToString("yyyyMMddhhmmssffff");
                    var cpnyCod = empresa.Empresa.Codigo;
                    // SID is left empty and the real password is placed in the Head; Send masks it
                    // only in the local trace file.
                    hrInfinity.Head = new Head
                    {
                        UserName = User,
                        Password = Pwd,
                        SID = string.Empty,
                        CPNY_COD = cpnyCod,
                        SND_ID = sndID
                    };
                    hrInfinity.Registros = new List<Register>();
                    // All records of the company go into this single Register, so every block
                    // built here has exactly one entry in Registros.
                    var register = new Register();
                    register.Valores = new List<InfoType>();
                    foreach (var trabajador in trabajadores)
                    {
                        // The range is the current calendar month, recomputed for each worker; the
                        // records come from GetFichasDelPeriodo for that range.
                        var fechaInicio = DateTime.Now.StartOfMonth();
                        var fechaFin = DateTime.Now.EndOfMonth();
                        var fichas = trabajador.GetFichasDelPeriodo(fechaInicio, fechaFin);
                        
                        foreach (var ficha in fichas)
                        {
                            // Every record is treated as AltaOPrecarga here, so CreateRegisters
                            // always goes through CreateRegistersAll.
                            var newInfoTypes1 = CreateRegisters(trabajador, ficha, TipoMedidaEnum.AltaOPrecarga);
                            if (newInfoTypes1 != null)
                            {
                                register.Valores.AddRange(newInfoTypes1);
                                // The record's own JSON omits nulls and is stored on its log row;
                                // the error mails later include it.
                                var gsonString = JsonConvert.SerializeObject(newInfoTypes1, Formatting.Indented,
                                        new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                                // The log row is tied to this block through SND_ID and starts as
                                // Pendiente; Send changes its state once the POST returns.
                                var hrinfinityLog = HRInfinityFactory.CreateHRInfinity(trabajador, ficha, TipoMedidaEnum.AltaOPrecarga);
                                hrinfinityLog.SND_Id = sndID;
                                hrinfinityLog.Json = gsonString;
                                hrinfinityLog.Estado = EstadoEnum.Pendiente;
                                RepositoryFactory.SaveOrUpdate(hrinfinityLog);
                            }
                        }
                    }
                    hrInfinity.Registros.Add(register);
                }
                // hrInfinity is still null when the company had no workers, so such companies
                // produce no block.
                if (hrInfinity != null)
                {
                    result.Add(hrInfinity);
                }
            }
            return result;
        }
        //OBTENER DATOS
        private IList<HRInfinityData> GetHRInfinity()
        {
            // Resends every stored row in Pendiente, Erroneo or Enviado state, grouped by the
            // worker's company code. Each row's InfoTypes are rebuilt from current data, and each
            // group gets a fresh SND_ID.
            var result = new List<HRInfinityData>();
            // Enviado rows are included, so a row that was sent but not yet confirmed by
            // StateRegisters is rebuilt and sent again under a new SND_ID.
            var HRInfinityList = RepositoryFactory.GetAll<HRInfinity>().Where(x => x.Estado == EstadoEnum.Pendiente || x.Estado == EstadoEnum.Erroneo || x.Estado == EstadoEnum.Enviado).ToList();
            if (HRInfinityList != null && HRInfinityList.Count > 0)
            {
                // One block per company code; the rows of different workers in the same company
                // share one Register.
                var group = HRInfinityList.GroupBy(x => x.Trabajador.Empresa.Empresa.Codigo);
                foreach (var data in group)
                {
                    // Same spacing of the SND_ID timestamps as in PreLoadHRInfinity.
                    Thread.Sleep(500);
                    HRInfinityData hrInfinity = new HRInfinityData();
                    var sndID = DateTime.Now.ToString("yyyyMMddhhmmssffff");
                    var cpnyCod = data.Key;
                    hrInfinity.Head = new Head
                    {
                        UserName = User,
                        Password = Pwd,
                        SID = string.Empty,
                        CPNY_COD = cpnyCod,
                        SND_ID = sndID
                    };
                    hrInfinity.Registros = new List<Register>();
                    var register = new Register();
                    register.Valores = new List<InfoType>();
                    foreach (var hrinfinity in data.ToList())
                    {
                        // Only Baja rows whose contract data is present are checked here. If that
                        // contract no longer has a FechaBaja, the row is deleted and not sent.
                        if (hrinfinity.TipoMedida == TipoMedidaEnum.Baja)
                        {
                            if(hrinfinity.Ficha != null && hrinfinity.Ficha.DatosContrato != null)
                            {
                                if(hrinfinity.Ficha.DatosContrato.FechaBaja == null)
                                {
                                    RepositoryFactory.Delete<HRInfinity>(hrinfinity.Id);
                                    continue;
                                }
                            }
                        }
                        // The stored type and subtype decide what is rebuilt. A Modificacion with
                        // a subtype outside the handled list gives an empty list rather than null,
                        // so the row is still restamped and saved with an empty JSON array.
                        var newInfoTypes = CreateRegisters(hrinfinity.Trabajador, hrinfinity.Ficha, hrinfinity.TipoMedida, hrinfinity.SubtipoMedida);
                        if (newInfoTypes != null)
                        {
                            register.Valores.AddRange(newInfoTypes);
                            // Restamping SND_ID links the row to this block so that Send's lookup
                            // by SND_ID updates it; the previous SND_ID is overwritten.
                            hrinfinity.SND_Id = sndID;
                            hrinfinity.Json = JsonConvert.SerializeObject(newInfoTypes, Formatting.Indented,
                                      new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                            // Set back to Pendiente until Send records the outcome.
                            hrinfinity.Estado = EstadoEnum.Pendiente;
                            RepositoryFactory.SaveOrUpdate(hrinfinity);
                        }
                    }
                    // A company whose rows were all deleted above still gets a block with an empty
                    // Register, and that block is sent.
                    hrInfinity.Registros.Add(register);
                    if (hrInfinity != null)
                    {
                        result.Add(hrInfinity);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Decides which types produce InfoTypes. AltaOPrecarga and Baja always do, Modificacion
        /// does only for the seven subtypes listed, and any other value returns an empty list.
        /// </summary>
        private IList<InfoType> CreateRegisters(Trabajador trabajador, Ficha ficha, TipoMedidaEnum tipoMedida, SubTipoMedidaEnum? subtipo = null)
        {
            IList<InfoType> result = new List<InfoType>();
            switch (tipoMedida)
            {
                case TipoMedidaEnum.AltaOPrecarga:
                    result = CreateRegistersAll(trabajador, ficha, tipoMedida, subtipo);
                    break;
                case TipoMedidaEnum.Baja:
                    result = CreateRegistersAll(trabajador, ficha, tipoMedida, subtipo);
                    break;
                case TipoMedidaEnum.Modificacion:
                    // A null subtype matches no case and leaves the result empty.
                    switch (subtipo)
                    {
                        case SubTipoMedidaEnum.IncapacidadTemporal:
                        case SubTipoMedidaEnum.Maternidad:
                        case SubTipoMedidaEnum.Paternidad:
                        case SubTipoMedidaEnum.RiesgoLactancia:
                        case SubTipoMedidaEnum.RiesgoEmbarazo:
                        case SubTipoMedidaEnum.ConciliacionFamiliar:
                        case SubTipoMedidaEnum.OtrosPermisosAusencias:
                            result = CreateRegistersAll(trabajador, ficha, tipoMedida, subtipo);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds the InfoTypes for one contract record in a fixed order: type 0, then 1, 2, 6, 7
        /// and 8, an optional 9, then 16, the entries from 21, and finally 61, 62, 92 and 8999.
        /// Every type after the first receives FechaAlta as its start date.
        /// </summary>
        private IList<InfoType> CreateRegistersAll(Trabajador trabajador, Ficha ficha, TipoMedidaEnum tipoMedida, SubTipoMedidaEnum? subtipo)
        {
            var result = new List<InfoType>();
            // FechaAlta must have a value, or Value throws InvalidOperationException.
            var FechaAlta = ficha.DatosContrato.FechaAlta.Value;
            // When the contract has a FechaBaja and a CodigoCENDAR, type 0 is built as Baja
            // whatever tipoMedida was, and the later types start on the day after FechaBaja: a
            // FechaBaja on the 15th gives the 16th. DatosBaja is read without a check whenever
            // FechaBaja is set.
            if (ficha.DatosContrato.FechaBaja != null && ficha.DatosContrato.DatosBaja.CodigoCENDAR != null)
            {
                var newInfoType0Baja = HRInfinityFactory.CreateInfoType0(trabajador, ficha, TipoMedidaEnum.Baja, subtipo);
                FechaAlta = ficha.DatosContrato.FechaBaja.Value.AddDays(1);
                result.Add(newInfoType0Baja);
            }
            else
            {
                var newInfoType0 = HRInfinityFactory.CreateInfoType0(trabajador, ficha, tipoMedida, subtipo);
                result.Add(newInfoType0);
            }

            
            //AA. 0001. Personal data
            var newInfoTypes1 = HRInfinityFactory.CreateInfoType1(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes1);

            //AA. 0002. Organizational Assignment
            var newInfoTypes2 = HRInfinityFactory.CreateInfoType2(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes2);

            //AA. 0006. Address
            var newInfoTypes6 = HRInfinityFactory.CreateInfoType6(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes6);

            //AA. 0007. Planned working Time
            var newInfoTypes7 = HRInfinityFactory.CreateInfoType7(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes7);

            //AA. 0008. Basic Pay
            var newInfoTypes8 = HRInfinityFactory.CreateInfoType8(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes8);

            //AA. 0009. Bank Detail
            if (ficha.DatosParametros.FormasPago.DatosCCCPago != null && ficha.DatosParametros.FormasPago.DatosCCCPago.Count > 0 && !string.IsNullOrEmpty(ficha.DatosParametros.FormasPago.DatosCCCPago.FirstOrDefault().CodigoIban))
            {
                var newInfoTypes9 = HRInfinityFactory.CreateInfoType9(trabajador, ficha, FechaAlta);
                result.Add(newInfoTypes9);
            }

            //AA. 0016. Contract elements
            var newInfoTypes16 = HRInfinityFactory.CreateInfoType16(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes16);

            //AA. 0021. Family/Related
            var newInfoTypes21 = HRInfinityFactory.CreateInfoType21(trabajador, ficha, FechaAlta);
            // Type 21 can yield several entries, so they are appended with AddRange; an empty
            // collection adds none.
            result.AddRange(newInfoTypes21);

            //AA. 0061. Company Code
            var newInfoTypes61 = HRInfinityFactory.CreateInfoType61(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes61);

            //AA. 0062. Security groups
            var newInfoTypes62 = HRInfinityFactory.CreateInfoType62(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes62);

            //ZZ. 0092. Additional data Contract
            var newInfoTypes92 = HRInfinityFactory.CreateInfoType92(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes92);

            //ZZ. 8999. Additional
            var newInfoTypes8999 = HRInfinityFactory.CreateInfoType8999(trabajador, ficha, FechaAlta);
            result.Add(newInfoTypes8999);

            return result;
        }

        //ESTADO
        public int StateRegisters()
        {
            // Polls the remote log once for each SND_ID still in Enviado state. Each log line that
            // can be matched to a stored row marks that row Conforme or Erroneo, and the method
            // returns how many rows became Conforme.
            if (Client == null)
                throw new Exception(ResourceProviderFactory.TranslateLabel("ClienteNull"));

            int result = 0;

            // The rows are materialized before grouping, so the grouping runs in memory; each
            // dictionary entry holds the rows sent together under one SND_ID.
            var dicResult = RepositoryFactory.GetAll<HRInfinity>().Where(x => x.Estado == EstadoEnum.Enviado)
                .ToList()
                             .GroupBy(x => x.SND_Id)
                             .ToDictionary(x => x.Key, x => x.ToList());

            foreach (var data in dicResult)
            {
                var item = new Head
                {
                    UserName = User,
                    Password = Pwd,
                    SND_ID = data.Key
                };
                var gsonString = JsonConvert.SerializeObject(item, Formatting.Indented,
                                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                // The request carries only the credentials and the SND_ID. Result blocks the
                // calling thread, and a non-success status throws, which stops processing of the
                // remaining SND_IDs.
                var responseTask = Client.PostAsJsonAsync("api/datablock/log", item);
                responseTask.Result.EnsureSuccessStatusCode();
                // The body is read into HRInfinityLog, whose Log list holds the per-record entries
                // returned for this SND_ID.
                var log = responseTask.Result.Content.ReadAsAsync<HRInfinityLog>();

                if (log.Result != null && log.Result.Log != null) {
                    foreach (HRInfinityDataLog data1 in log.Result.Log) {
                        // Only entries whose Medida is empty or numeric are processed; all others
                        // are skipped.
                        if ((string.IsNullOrEmpty(data1.Medida) ||
                            data1.Medida.IsNumeric()))
                        {
                            // PDT leaves the row untouched. Only UPD, MAN and ERR change state,
                            // and any other value is ignored.
                            if (data1.Estado == "PDT")
                            {
                                continue;
                            }
                            else if (data1.Estado == "UPD" || data1.Estado == "MAN" || data1.Estado == "ERR")
                            {
                                TipoMedidaEnum? medida = null;
                                if (!string.IsNullOrEmpty(data1.Medida))
                                    medida = Convert.ToInt32(data1.Medida).ToString().GetEnumByIntValue<TipoMedidaEnum>();
                                SubTipoMedidaEnum? subTipoMedida = null;
                                // Motivo is ignored for Baja, so Baja rows are matched with a null
                                // subtype. When Motivo is present it must be numeric, or
                                // Convert.ToInt32 throws.
                                if (!string.IsNullOrEmpty(data1.Motivo) && medida != TipoMedidaEnum.Baja)
                                    subTipoMedida = Convert.ToInt32(data1.Motivo).ToString().GetEnumByIntValue<SubTipoMedidaEnum>();

                                HRInfinity HRInfinity = null;
                                // A row is matched on the worker id as text, the company code and
                                // a start date. For Baja that date is the day after FechaBaja,
                                // mirroring CreateRegistersAll; otherwise it is FechaAlta. When
                                // both Medida and Motivo are empty the type is not compared, and
                                // if several rows fit, the last one wins.
                                if (medida == TipoMedidaEnum.Baja)
                                {
                                    HRInfinity = data.Value.Where(x => x.Trabajador.Id.ToString() == data1.Empleado && x.Trabajador.Empresa.Empresa.Codigo == data1.Empresa
                                                            && x.Ficha.DatosContrato.FechaBaja?.AddDays(1) == data1.FechaIni &&
                                                             x.TipoMedida == medida && x.SubtipoMedida == subTipoMedida).ToList().LastOrDefault();
                                }
                                else if (medida == null && subTipoMedida == null)
                                {
                                    HRInfinity = data.Value.Where(x => x.Trabajador.Id.ToString() == data1.Empleado && x.Trabajador.Empresa.Empresa.Codigo == data1.Empresa
                                                            && x.Ficha.DatosContrato.FechaAlta == data1.FechaIni).ToList().LastOrDefault();
                                }
                                else
                                {
                                    HRInfinity = data.Value.Where(x => x.Trabajador.Id.ToString() == data1.Empleado && x.Trabajador.Empresa.Empresa.Codigo == data1.Empresa
                                                            && x.Ficha.DatosContrato.FechaAlta == data1.FechaIni &&
                                                            x.TipoMedida == medida && x.SubtipoMedida == subTipoMedida).ToList().LastOrDefault();
                                }
                                if (HRInfinity != null)
                                {
                                    // UPD and MAN both count as success, and only these increase
                                    // the returned count.
                                    if (data1.Estado == "UPD" || data1.Estado == "MAN")
                                    {
                                        HRInfinity.Estado = EstadoEnum.Conforme;
                                        HRInfinity.Error = null;
                                        result++;
                                    }
                                    else if (data1.Estado == "ERR")
                                    {
                                        HRInfinity.Estado = EstadoEnum.Erroneo;
                                        HRInfinity.Error = data1.Procesos;
                                        // A failure while sending the mail is caught, so the
                                        // Erroneo state is still saved below.
                                        try
                                        {
                                            MailHelper.SendMailErrorInfo(HRInfinity.Error + Environment.NewLine + "Id:" + HRInfinity.Id.ToString() + Environment.NewLine + HRInfinity.Json, "ERROR STATE", User, ToEmail);
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }
                                    RepositoryFactory.SaveOrUpdate(HRInfinity);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        //ENVIAR A RALROLIO
        public int PreLoad()
        {
            // Sends one block per company from PreLoadHRInfinity. The list is chunked with
            // SplitList(25) and the chunks are walked in turn, but each block still goes out in
            // its own Send call; the count returned is the number of Send calls.
            int result = 0;
            var hrInfinityList = PreLoadHRInfinity().ToList();
            var total = hrInfinityList.SplitList(25);
            foreach (var listaEnvio in total)
            {
                foreach (var hrInfinity in listaEnvio)
                {
                    // An exception from Send stops the loop, and the rows of blocks not yet sent
                    // stay Pendiente, where GetHRInfinity picks them up.
                    Send(hrInfinity);
                    result++;
                }
            }
            return result;
        }

        public int SendRegisters()
        {
            // Rebuilds and sends, through GetHRInfinity, every pending, failed or unconfirmed row,
            // and returns the number of blocks sent, not the number of rows.
            int result = 0;
            var hrInfinityList = GetHRInfinity().ToList();
            foreach (var hrInfinity in hrInfinityList)
            {
                Send(hrInfinity);
                result++;
            }
            return result;
        }

        /// <summary>
        /// Posts one block and writes trace files of the request and the reply. Every stored row
        /// with the block's SND_ID becomes Enviado when the reply message contains OK, and Erroneo
        /// with that message otherwise.
        /// </summary>
        private void Send(HRInfinityData hrInfinity)
        {
            if (Client == null)
                throw new Exception(ResourceProviderFactory.TranslateLabel("ClienteNull"));

            // The password is replaced with asterisks only while the trace is serialized and is
            // then restored, so the real value is the one posted.
            var password = hrInfinity.Head != null ? hrInfinity.Head.Password : null;
            if (hrInfinity.Head != null)
                hrInfinity.Head.Password = "********";
            var gsonString = JsonConvert.SerializeObject(hrInfinity, Formatting.Indented,
                                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            if (hrInfinity.Head != null)
                hrInfinity.Head.Password = password;
            // The trace file name carries a 24-hour (HH) timestamp down to ten-thousandths of a
            // second.
            NetContrataManager.WriteData("HRSend_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".txt", gsonString, "HR", true);

            // Result blocks the calling thread. A non-success status throws before any row is
            // touched, so the rows keep their previous state.
            var responseTask = Client.PostAsJsonAsync("api/datablock", hrInfinity);
            responseTask.Result.EnsureSuccessStatusCode();
            var result = responseTask.Result.Content.ReadAsAsync<HRInfinityDataResult>().Result;
            if (result != null)
            {
                // Rows are found by the SND_ID that ties them to this block, which requires a
                // non-null Head at this point.
                var hrInfinityListSend = RepositoryFactory.GetAll<HRInfinity>().Where(x => x.SND_Id == hrInfinity.Head.SND_ID).ToList();
                // After ToUpper, any message that contains OK anywhere counts as success; "ok"
                // matches as well.
                if (result.Message.Safe().ToUpper().Contains("OK"))
                {
                    foreach (var hrInfinitySend in hrInfinityListSend)
                    {
                        hrInfinitySend.Estado = EstadoEnum.Enviado;
                        RepositoryFactory.SaveOrUpdate(hrInfinitySend);
                    }
                }
                else
                {
                    foreach (var hrInfinitySend in hrInfinityListSend)
                    {
                        hrInfinitySend.Estado = EstadoEnum.Erroneo;
                        hrInfinitySend.Error = result.Message.Safe();
                        RepositoryFactory.SaveOrUpdate(hrInfinitySend);
                        try
                        {
                            MailHelper.SendMailErrorInfo(hrInfinitySend.Error + Environment.NewLine + "Id:" + hrInfinitySend.Id.ToString() + Environment.NewLine + hrInfinitySend.Json, "ERROR SEND", User, ToEmail);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            // The reply is traced only when it parsed to a non-null object.
            if (result != null)
            {
                gsonString = JsonConvert.SerializeObject(result);
                NetContrataManager.WriteData("HRResponse_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".txt", gsonString, "HR", true);
            }
        }

        #endregion

        #region Método Absentismo

        /// <summary>
        /// Writes every Pendiente absence row that can be matched to external codes into
        /// incidencias.csv, replacing any earlier file, and marks those rows Enviado. The return
        /// value is the file path when pending rows existed, and the folder setting otherwise.
        /// </summary>
        public string CreateFileAbsentismo(IList<HRBASRalrolio> hrBASRalrolio)
        {
            var directoryPath = DirectoryPathAbsentismos;
            var lisHRAbsentismo = RepositoryFactory.GetAll<HRInfinityAbsentismo>().Where(x => x.Estado == EstadoEnum.Pendiente).ToList();
            if (lisHRAbsentismo.Count > 0)
            {
                var fileName = "incidencias.csv";
                directoryPath = Path.Combine(directoryPath, fileName);
                if (File.Exists(directoryPath))
                {
                    File.Delete(directoryPath);
                }
                var file = new StreamWriter(directoryPath);
                foreach (var hrAbsentismo in lisHRAbsentismo)
                {
                    var datosTrabajador = hrAbsentismo.Registro.Split(';').ToList();
                    // The worker id is left-padded to ten digits, so 42 becomes 0000000042, and
                    // matched as a substring of CodBAS; the last matching entry wins.
                    var codBas = hrAbsentismo.Trabajador.Id.ToString().PadLeft(10, '0');
                    var datosHRBas = hrBASRalrolio.LastOrDefault(x => x.CodBAS.Contains(codBas));
                    // Rows with no match are neither written nor changed, so they stay Pendiente
                    // for the next run.
                    if (datosHRBas != null)
                    {
                        // The stored record is rewritten with the external company and worker
                        // codes before it is written, and the rewritten text is saved on the row.
                        var modificadorRegistro = HRInfinityFactory.UpdateRegisterAbsentismo(datosHRBas.CodEmpresaHR, datosHRBas.CodTrabajadorHR, datosTrabajador);
                        hrAbsentismo.Registro = modificadorRegistro.ToString();
                        file.WriteLine(hrAbsentismo.Registro);
                        hrAbsentismo.PathFile = directoryPath;
                        hrAbsentismo.Estado = EstadoEnum.Enviado;
                        RepositoryFactory.SaveOrUpdate(hrAbsentismo);
                    }
                }
                // Closing the writer flushes the buffered lines to the file.
                file.Close();
            }
            return directoryPath;
        }

        /// <summary>
        /// Creates a Pendiente absence row for a VariacionPeriodoIT, provided the worker's company
        /// has a non-empty identifier and the variation's Tipo maps to a code. When a row for the
        /// same Tipo and dates already exists, it defers to UpdateHRInfinityAbsentismo instead.
        /// Other variation types are ignored.
        /// </summary>
        public void CreateHRInfinityAbsentismo(Trabajador trabajador, VariacionBase variacion)
        {
            if (!string.IsNullOrEmpty(trabajador.Empresa.Empresa.IdentificadorTransacionDatosHRInfinity))
            {
                if (variacion is VariacionPeriodoIT)
                {
                    var codigo = GetCodigo(variacion);
                    if (!string.IsNullOrEmpty(codigo))
                    {
                        if (!ExistVariacion(variacion, trabajador))
                        {
                            var fecha = DateTime.Now;
                            var regsitroAbsentismo = HRInfinityFactory.CreateRegisterAbsentismo(trabajador, variacion, codigo, fecha);

                            var itemHRinfinityAbsentismo = new HRInfinityAbsentismo();
                            itemHRinfinityAbsentismo.PRCode = regsitroAbsentismo.PRCode;
                            itemHRinfinityAbsentismo.Variacion = variacion;
                            itemHRinfinityAbsentismo.Trabajador = trabajador;
                            // New rows always start as AltaOPrecarga; DeleteHRInfinityAbsentismo
                            // is what turns a row into Baja.
                            itemHRinfinityAbsentismo.TipoMedida = TipoMedidaEnum.AltaOPrecarga;
                            itemHRinfinityAbsentismo.Registro = regsitroAbsentismo.ToString();
                            itemHRinfinityAbsentismo.Estado = EstadoEnum.Pendiente;
                            RepositoryFactory.SaveOrUpdate(itemHRinfinityAbsentismo);
                        }
                        else
                        {
                            // An existing row for the same Tipo, FechaBajaInicial and FechaBaja is
                            // updated rather than duplicated.
                            UpdateHRInfinityAbsentismo(trabajador, variacion);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the absence row for this variation, first by its Id and otherwise through another
        /// IT variation of the same worker with equal Tipo, FechaBajaInicial and FechaBaja. It
        /// rewrites the row's period fields when they differ, and falls back to creating a row when
        /// none is found.
        /// </summary>
        public void UpdateHRInfinityAbsentismo(Trabajador trabajador, VariacionBase variacion)
        {
            if (!string.IsNullOrEmpty(trabajador.Empresa.Empresa.IdentificadorTransacionDatosHRInfinity))
            {
                var hrInfinityAbsentismo = RepositoryFactory.GetAll<HRInfinityAbsentismo>().FirstOrDefault(x => x.Variacion.Id == variacion.Id);
                if (hrInfinityAbsentismo == null && variacion is VariacionPeriodoIT variacionIT)
                {
                    var listHRInfinityAbsentismo = RepositoryFactory.GetAll<HRInfinityAbsentismo>().Where(x => x.Trabajador.Id == trabajador.Id).Select(x => x.Variacion).ToList().OfType<VariacionPeriodoIT>().ToList();
                    var variacionBase = listHRInfinityAbsentismo.FirstOrDefault(x => x.Tipo == variacionIT.Tipo && x.FechaBajaInicial == variacionIT.FechaBajaInicial && x.FechaBaja == variacionIT.FechaBaja);
                    if (variacionBase != null)
                    {
                        // When this variation's year and month are the same as or later than the
                        // matched one's, the matched row is taken over; a variation for month 5
                        // reuses the row of an existing month-4 variation of the same year.
                        if (new DateTime(variacion.Anyo, variacion.Mes, 1) >= new DateTime(variacionBase.Anyo, variacionBase.Mes, 1))
                        {
                            hrInfinityAbsentismo = RepositoryFactory.GetAll<HRInfinityAbsentismo>().FirstOrDefault(x => x.Variacion.Id == variacionBase.Id);
                        }
                        else
                        {
                            // For an earlier month, the row is moved only when its variation no
                            // longer belongs to any of the worker's records; if it still does, the
                            // method returns without changes.
                            var existenVariaciones = trabajador.Fichas.SelectMany(x => x.Variaciones).Any(y => y.Id == variacionBase.Id);
                            var idVariacionEliminada = variacionBase.Id;
                            if (!existenVariaciones)
                            {
                                // The replacement is the worker's IT variation that also matches
                                // on FechaAlta and Mes; the row is re-pointed at it and saved.
                                variacionBase = trabajador.Fichas.SelectMany(x => x.Variaciones).ToList()
                                .OfType<VariacionPeriodoIT>().ToList().FirstOrDefault(x => x.Tipo == variacionIT.Tipo && x.FechaBajaInicial == variacionIT.FechaBajaInicial && x.FechaBaja == variacionIT.FechaBaja && x.FechaAlta == variacionIT.FechaAlta && x.Mes == variacion.Mes);
                                if (variacionBase != null)
                                {
                                    hrInfinityAbsentismo = RepositoryFactory.GetAll<HRInfinityAbsentismo>().FirstOrDefault(x => x.Trabajador.Id == trabajador.Id && x.Variacion.Id == idVariacionEliminada);
                                    if (hrInfinityAbsentismo != null)
                                    {
                                        hrInfinityAbsentismo.Variacion = variacionBase;
                                        RepositoryFactory.SaveOrUpdate(hrInfinityAbsentismo);
                                    }
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        CreateHRInfinityAbsentismo(trabajador, variacion);
                    }

                }
                if (hrInfinityAbsentismo != null)
                {
                    // Only Enviado and Pendiente rows are changed; rows in any other state are
                    // left as they are.
                    if (hrInfinityAbsentismo.Estado == EstadoEnum.Enviado || hrInfinityAbsentismo.Estado == EstadoEnum.Pendiente)
                    {
                        var datosAbsentismo = hrInfinityAbsentismo.Registro.Split(';').ToList();
                        // Fields 5 and 6 of the semicolon record are compared with
                        // GetPeriodoInicio and GetPeriodoFin; in a;b;c;d;e;S;F those are S and F.
                        // The record needs at least seven fields, or the indexing throws.
                        if ((datosAbsentismo[5] != HRInfinityFactory.GetPeriodoInicio(variacion)
                            || datosAbsentismo[6] != HRInfinityFactory.GetPeriodoFin(variacion))
                                &&
                                (hrInfinityAbsentismo.Estado == EstadoEnum.Enviado || hrInfinityAbsentismo.Estado == EstadoEnum.Pendiente))
                        {
                            var modificadorRegistro = HRInfinityFactory.UpdateRegisterAbsentismo(datosAbsentismo, variacion);
                            hrInfinityAbsentismo.Registro = modificadorRegistro.ToString();
                            hrInfinityAbsentismo.Variacion = variacion;
                            // A changed row goes back to Pendiente so that CreateFileAbsentismo
                            // writes it again.
                            hrInfinityAbsentismo.Estado = EstadoEnum.Pendiente;
                            RepositoryFactory.SaveOrUpdate(hrInfinityAbsentismo);
                        }
                    }
                }
                else
                {
                    CreateHRInfinityAbsentismo(trabajador, variacion);
                }
            }
        }

        /// <summary>
        /// A row already Enviado becomes a Baja record, is detached from its variation and is
        /// queued as Pendiente so the next file carries the removal. A row still Pendiente was
        /// never written and is simply deleted, and rows in any other state are left alone.
        /// </summary>
        public void DeleteHRInfinityAbsentismo(int variacionEliminadaId)
        {
            var hrInfinityAbsentismo = RepositoryFactory.GetAll<HRInfinityAbsentismo>().FirstOrDefault(x => x.Variacion.Id == variacionEliminadaId);
            if (hrInfinityAbsentismo != null)
            {
                if (hrInfinityAbsentismo.Estado == EstadoEnum.Enviado)
                {
                    var datosAbsentismo = hrInfinityAbsentismo.Registro.Split(';').ToList();
                    hrInfinityAbsentismo.TipoMedida = TipoMedidaEnum.Baja;
                    hrInfinityAbsentismo.Variacion = null;
                    var modificadorRegistro = HRInfinityFactory.DeleteRegisterAbsentismo(datosAbsentismo);
                    hrInfinityAbsentismo.Registro = modificadorRegistro.ToString();
                    hrInfinityAbsentismo.Estado = EstadoEnum.Pendiente;
                    RepositoryFactory.SaveOrUpdate(hrInfinityAbsentismo);
                }
                else if (hrInfinityAbsentismo.Estado == EstadoEnum.Pendiente)
                {
                    RepositoryFactory.Delete<HRInfinityAbsentismo>(hrInfinityAbsentismo.Id);
                }
            }
        }
        
        /// <summary>
        /// True when the worker already has an absence row whose IT variation matches on Tipo,
        /// FechaBajaInicial and FechaBaja. FechaAlta and the month are not compared, so a later
        /// month of the same absence counts as existing.
        /// </summary>
        private bool ExistVariacion(VariacionBase variacion, Trabajador trabajador)
        {
            var result = false;
            if (variacion is VariacionPeriodoIT variacionPeriodoIT)
            {
                var listHRInfinityAbsentismo = RepositoryFactory.GetAll<HRInfinityAbsentismo>()
                                                                .Where(x => x.Trabajador.Id == trabajador.Id && x.Variacion != null)
                                                                .Select(x => x.Variacion).ToList()
                                                                .OfType<VariacionPeriodoIT>().ToList();
                result = listHRInfinityAbsentismo.Any(x => x.Tipo == variacionPeriodoIT.Tipo
                                    && x.FechaBajaInicial == variacionPeriodoIT.FechaBajaInicial
                                    && x.FechaBaja == variacionPeriodoIT.FechaBaja);
            }
            return result;
        }

        /// <summary>
        /// Compares the ToString() text of the variation's Tipo with TipoAbsentismo in the code
        /// table. It returns an empty string when the table is empty, the variation is not
        /// VariacionPeriodoIT or no entry matches, and in those cases CreateHRInfinityAbsentismo
        /// does nothing.
        /// </summary>
        private string GetCodigo(VariacionBase variacion)
        {
            var codigo = string.Empty;
            var listas = RepositoryFactory.GetAll<HRInfintiyCodeAbsentismo>().ToList();
            if (listas != null && listas.Count > 0)
            {
                if (variacion is VariacionPeriodoIT variacionPeriodoIT)
                {
                    var tipo = variacionPeriodoIT.Tipo;
                    var code = listas.FirstOrDefault(x => x.TipoAbsentismo == tipo.ToString());
                    if (code != null)
                    {
                        codigo = code.CodigoHRInfinity;
                    }
                }
            }
            return codigo;
        }

        /// <summary>
        /// Runs UpdateHRInfinityAbsentismo on every IT variation of every worker. The inner list is
        /// built from all of the worker's records rather than the current ficha, so each variation
        /// is visited once per record the worker has; the visits after the first find its row by
        /// Id.
        /// </summary>
        public void PreLoadAbsentismo()
        {
            var trabajadores = RepositoryFactory.GetAll<Trabajador>().ToList();
            foreach (var trabajador in trabajadores)
            {
                foreach (var ficha in trabajador.Fichas)
                {
                    var variacionesIT = trabajador.Fichas.SelectMany(x => x.Variaciones).OfType<VariacionPeriodoIT>().ToList();
                    foreach (var variacion in variacionesIT)
                    {
                        UpdateHRInfinityAbsentismo(trabajador, variacion);
                    }
                }
            }
        }
        #endregion

    }
}
