/*
 * Builds the database schema for the Initial migration with Entity Framework 6 migrations. Up
 * creates thirty tables spread over the mae, ser, pla, Laboral, Contabilidad and Facturacion
 * schemas, and Down removes a set of indexes and then drops those same thirty tables. Each table
 * gets an integer identity column as its primary key and no other constraint, so the many IdX
 * columns that name other tables are plain integers that the database does not check. The
 * migration runner calls Up when the migration is applied and Down when the database is taken back
 * before it. The two methods share no state.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        /// <summary>
        /// Each CreateTable call is queued as an operation, and EF6 turns the operations into SQL
        /// only after Up returns, in call order. A call takes the table name, with the schema
        /// before the dot, and a lambda whose anonymous object lists the columns. Each property
        /// name becomes a column name, and the ColumnBuilder call on c sets its type. A column is
        /// nullable unless nullable: false is passed, so c.Int() gives an optional int and
        /// c.Int(nullable: false) a required one. The chained PrimaryKey gets the EF6 default name,
        /// PK_ plus the schema-qualified table name, for example PK_mae.TipoEstado.
        /// </summary>
        public override void Up()
        {
            // This table holds only its key and the IdUsuario/IdEstado pair that ends many tables
            // below. In that pair IdUsuario is required and IdEstado may be null. identity: true
            // makes the database number new rows itself, so the key is assigned on insert rather
            // than supplied by the caller.
            CreateTable(
                "mae.TipoDocumentoIdentificacion",
                c => new
                    {
                        IdTipoDocumentoIdentificacion = c.Int(nullable: false, identity: true),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdTipoDocumentoIdentificacion);
            
            // EsInnato is a required flag, and both registration dates are optional. PeriodoPago
            // is the only c.Double column in Up, which makes it a binary floating-point value
            // unlike the decimal columns elsewhere. A figure such as 0.1 is therefore held as its
            // nearest double rather than exactly, and an exact equality test against it can miss.
            CreateTable(
                "mae.TipoEstado",
                c => new
                    {
                        IdTipoEstado = c.Int(nullable: false, identity: true),
                        FechaRegistro = c.DateTime(),
                        FechaHoraRegistro = c.DateTime(),
                        EsInnato = c.Boolean(nullable: false),
                        PeriodoPago = c.Double(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdTipoEstado);
            
            // This table has neither the IdUsuario nor the IdEstado column. Both text columns are
            // optional and bounded: Descripcion to 50 characters and NumeroSunat to 10. An
            // 11-character NumeroSunat does not fit the column.
            CreateTable(
                "mae.ComprobanteSunat",
                c => new
                    {
                        IdComprobanteSunat = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(maxLength: 50),
                        NumeroSunat = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.IdComprobanteSunat);
            
            // PrecioHora and PrecioMinuto are required decimals with precision 18 and scale 4.
            // That leaves four digits after the point and at most 14 before it, so 12.3456 is
            // stored exactly and the largest value is 99999999999999.9999. UnidadMinima holds up
            // to 50 characters and SustentoPrecio up to 100. Like mae.ComprobanteSunat, this table
            // has no IdUsuario/IdEstado pair.
            CreateTable(
                "mae.PreciosActividad",
                c => new
                    {
                        IdPreciosActividad = c.Int(nullable: false, identity: true),
                        UnidadMinima = c.String(maxLength: 50),
                        PrecioHora = c.Decimal(nullable: false, precision: 18, scale: 4),
                        PrecioMinuto = c.Decimal(nullable: false, precision: 18, scale: 4),
                        SustentoPrecio = c.String(maxLength: 100),
                    })
                .PrimaryKey(t => t.IdPreciosActividad);
            
            // Apart from the key, both columns are optional integers, so a row may carry neither
            // reference. Up declares no foreign key, so a stored value does not have to match any
            // existing row in another table.
            CreateTable(
                "ser.ContactoCanal",
                c => new
                    {
                        IdContactoCanal = c.Int(nullable: false, identity: true),
                        IdSolicitudServicio = c.Int(),
                        IdPersonaCanal = c.Int(),
                    })
                .PrimaryKey(t => t.IdContactoCanal);
            
            // Nothing here makes IdSolicitudServicio with Secuencia unique, so several rows may
            // share an IdSolicitudServicio and even repeat a sequence number. FechaInicio is
            // required and FechaFin optional, so a row can be stored with a start and no end.
            // IdUsuarioAnula and FechaHoraAnulacion are separate optional columns, and either one
            // can be set without the other.
            CreateTable(
                "ser.EstadoSolicitudServicio",
                c => new
                    {
                        IdEstadoSolicitudServicio = c.Int(nullable: false, identity: true),
                        IdSolicitudServicio = c.Int(nullable: false),
                        IdTipoEstado = c.Int(nullable: false),
                        Secuencia = c.Int(nullable: false),
                        Descripcion = c.String(),
                        FechaInicio = c.DateTime(nullable: false),
                        FechaFin = c.DateTime(),
                        Vigente = c.Boolean(nullable: false),
                        IdUsuarioAnula = c.Int(),
                        FechaHoraAnulacion = c.DateTime(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdEstadoSolicitudServicio);
            
            // DescripcionDeServicio is the only required string, up to 150 characters, and
            // NumeroCelularContacto allows 12. Procesado is a nullable boolean, so it has three
            // states: true, false and null. Besides IdUsuario, five Id columns are required:
            // IdTipoEstado, IdPersonaCliente, IdTipoSolicitudServicio, IdTipoPrioridad and
            // IdAsistenteRegistro. IdSolicitudServicioHija and IdHojaCotizacion may be null.
            // ser.HojaCotizacion has an IdSolicitudServicio column, so the two tables name each
            // other by value only.
            CreateTable(
                "ser.SolicitudServicio",
                c => new
                    {
                        IdSolicitudServicio = c.Int(nullable: false, identity: true),
                        FechaRegistro = c.DateTime(),
                        FechaHoraRegistro = c.DateTime(),
                        FechaFinEstimada = c.DateTime(),
                        FechaFinReal = c.DateTime(),
                        DescripcionDeServicio = c.String(nullable: false, maxLength: 150),
                        NumeroCelularContacto = c.String(maxLength: 12),
                        Procesado = c.Boolean(),
                        IdTipoEstado = c.Int(nullable: false),
                        IdPersonaCliente = c.Int(nullable: false),
                        IdTipoSolicitudServicio = c.Int(nullable: false),
                        IdTipoPrioridad = c.Int(nullable: false),
                        IdAsistenteRegistro = c.Int(nullable: false),
                        IdSolicitudServicioHija = c.Int(),
                        IdHojaCotizacion = c.Int(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdSolicitudServicio);
            
            // Descripcion is optional and has no maxLength, so it gets the provider's unbounded
            // string type. The same key, Descripcion, IdUsuario and IdEstado shape is repeated by
            // pla.Modalidad, mae.TipoActividad and pla.TipoTecnologia.
            CreateTable(
                "ser.TipoSolicitudServicio",
                c => new
                    {
                        IdTipoSolicitudServicio = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdTipoSolicitudServicio);
            
            // Each row pairs a required IdActividadFormacion with a required IdModalidad. No
            // unique index covers the two columns, so the same pair can be inserted more than
            // once, and each copy gets its own identity key.
            CreateTable(
                "pla.ActividadFormacionModalidad",
                c => new
                    {
                        IdActividadFormacionModalidad = c.Int(nullable: false, identity: true),
                        IdActividadFormacion = c.Int(nullable: false),
                        IdModalidad = c.Int(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdActividadFormacionModalidad);

            // This table has the four-column shape described for ser.TipoSolicitudServicio: an
            // identity key, an unbounded optional Descripcion and the IdUsuario/IdEstado pair.
            CreateTable(
                "pla.Modalidad",
                c => new
                    {
                        IdModalidad = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdModalidad);
            
            // NumeroSerie and NumeroDocumento are required int columns, not strings, so leading
            // zeros are not kept: a series entered as 0012 comes back as 12. FechaEmision and
            // FechaLimitePago are both required, but no check keeps one before the other.
            // FormatoPdf and Adjunto are required flags. The last four columns,
            // ActivitydcPersonaRecibe, FechaProgramacion, Texto and Tag, are all optional.
            CreateTable(
                "Laboral.ActividadContratista",
                c => new
                    {
                        IdActividadContratista = c.Int(nullable: false, identity: true),
                        IdActividadFormacion = c.Int(nullable: false),
                        IdAsistenteControl = c.Int(nullable: false),
                        IdTipoEstado = c.Int(nullable: false),
                        IdTipoDocumentoAplicar = c.Int(nullable: false),
                        NumeroSerie = c.Int(nullable: false),
                        NumeroDocumento = c.Int(nullable: false),
                        FormatoPdf = c.Boolean(nullable: false),
                        Adjunto = c.Boolean(nullable: false),
                        FechaEmision = c.DateTime(nullable: false),
                        FechaLimitePago = c.DateTime(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                        ActivitydcPersonaRecibe = c.Int(),
                        FechaProgramacion = c.DateTime(),
                        Texto = c.String(),
                        Tag = c.String(),
                    })
                .PrimaryKey(t => t.IdActividadContratista);
            
            // Descripcion is non-Unicode with up to 8000 characters. Secuencia is a string here,
            // while it is an int in other tables, so its values sort as text: "10" comes before
            // "9". The money and time columns use precision 18 and scale 2. A scale-4 price such
            // as 12.3456 from mae.PreciosActividad therefore keeps only two decimals when written
            // here. Nothing in the table derives CostoTotal from Costo and CostoAdicional; the
            // writer sets all three. This table has no IdUsuario/IdEstado pair.
            CreateTable(
                "Laboral.ActividadContratistaDetalle",
                c => new
                    {
                        IdActividadContratistaDetalle = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(maxLength: 8000, unicode: false),
                        Secuencia = c.String(),
                        Actividad = c.Int(),
                        FechaRegistro = c.DateTime(),
                        FechaHoraRegistro = c.DateTime(),
                        Cantidad = c.Int(nullable: false),
                        CantidadSeguimientoEliminacion = c.Int(),
                        FechaLimite = c.DateTime(),
                        NumeroHorasMaximo = c.Decimal(precision: 18, scale: 2),
                        FormatoPdf = c.Boolean(nullable: false),
                        Adjunto = c.Boolean(nullable: false),
                        EtiquetasEliminacion = c.String(),
                        Facturar = c.Boolean(nullable: false),
                        NumeroDocumentoFacturar = c.String(),
                        EtiquetasFacturar = c.String(),
                        SeguimientoAdicional = c.Boolean(nullable: false),
                        AceptaFacturar = c.Boolean(nullable: false),
                        AceptaPago = c.Boolean(nullable: false),
                        IdTipoEstado = c.Int(nullable: false),
                        Horas = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Minutos = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PrecioHora = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PrecioMinuto = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CantidadPersonaInvolucrada = c.Int(),
                        Costo = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CostoAdicional = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CostoTotal = c.Decimal(nullable: false, precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.IdActividadContratistaDetalle);
            
            // The first six columns, from NumeroSerie through FechaLimitePago, repeat the
            // same-named columns of Laboral.ActividadContratista with the same types and
            // nullability. The table adds an unbounded optional EtiquetasEliminacion and a
            // required Enviado flag after the IdUsuario/IdEstado pair.
            CreateTable(
                "Laboral.ActividadContratistaDetalleElimina",
                c => new
                    {
                        IdActividadContratistaDetalleElimina = c.Int(nullable: false, identity: true),
                        NumeroSerie = c.Int(nullable: false),
                        NumeroDocumento = c.Int(nullable: false),
                        FormatoPdf = c.Boolean(nullable: false),
                        Adjunto = c.Boolean(nullable: false),
                        FechaEmision = c.DateTime(nullable: false),
                        FechaLimitePago = c.DateTime(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                        EtiquetasEliminacion = c.String(),
                        Enviado = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.IdActividadContratistaDetalleElimina);
            
            // This is the widest table in Up. Cuerpo (4000) and MensajeCorreo (8000) are
            // non-Unicode texts. The counters Total, Atendida, Eliminada and Facturada are
            // required ints, and no check ties them to each other, so Atendida greater than Total
            // is accepted. Fifteen required Notificar flags form a grid of three channels (Correo,
            // Mensaje, Llamada) by five recipients (Cliente, Asistente, CoordinadorAsistente,
            // CoordinadorCliente, CoordinadorProyecto), so every insert must give all fifteen.
            // IdActividadPadre is optional and holds another row's key by value only.
            CreateTable(
                "pla.Actividad",
                c => new
                    {
                        IdActividad = c.Int(nullable: false, identity: true),
                        IdActividadFormacion = c.Int(nullable: false),
                        IdTipoPrioridad = c.Int(),
                        IdAsistenteRecibePedido = c.Int(nullable: false),
                        IdAsistenteEjecuta = c.Int(nullable: false),
                        IdTipoServicio = c.Int(),
                        IdTipoSoporte = c.Int(),
                        IdTipoTecnologia = c.Int(),
                        IdTipoEstado = c.Int(nullable: false),
                        FechaRegistro = c.DateTime(),
                        FechaHoraRegistro = c.DateTime(),
                        FechaRequerida = c.DateTime(),
                        FechaAtencion = c.DateTime(),
                        FechaInicio = c.DateTime(),
                        FechaFin = c.DateTime(),
                        Horario = c.String(maxLength: 150),
                        HoraInicioReal = c.DateTime(),
                        HoraFinReal = c.DateTime(),
                        Cuerpo = c.String(maxLength: 4000, unicode: false),
                        UrlAnydesk = c.String(maxLength: 150),
                        UrlSuhosin = c.String(maxLength: 150),
                        DireccionSede = c.String(maxLength: 150),
                        MensajeCorreo = c.String(maxLength: 8000, unicode: false),
                        UsuarioSuhosin = c.String(maxLength: 100),
                        PasswordSuhosin = c.String(maxLength: 100),
                        UsuarioTerceros = c.String(maxLength: 100),
                        PasswordTerceros = c.String(maxLength: 100),
                        UsuarioFtp = c.String(maxLength: 100),
                        PasswordFtp = c.String(maxLength: 100),
                        Total = c.Int(nullable: false),
                        Atendida = c.Int(nullable: false),
                        Eliminada = c.Int(nullable: false),
                        Facturada = c.Int(nullable: false),
                        IdHorario = c.Int(),
                        IdAsistenteApoyo = c.Int(),
                        IdActividadPadre = c.Int(),
                        Proxima = c.Boolean(nullable: false),
                        Reunion = c.Boolean(nullable: false),
                        HoraManual = c.Boolean(nullable: false),
                        UrlZoom = c.String(maxLength: 250),
                        UrlMeet = c.String(maxLength: 250),
                        UrlTeam = c.String(maxLength: 250),
                        Recurrente = c.Boolean(nullable: false),
                        NotificarCorreoCliente = c.Boolean(nullable: false),
                        NotificarCorreoAsistente = c.Boolean(nullable: false),
                        NotificarCorreoCoordinadorAsistente = c.Boolean(nullable: false),
                        NotificarCorreoCoordinadorCliente = c.Boolean(nullable: false),
                        NotificarCorreoCoordinadorProyecto = c.Boolean(nullable: false),
                        NotificarMensajeCliente = c.Boolean(nullable: false),
                        NotificarMensajeAsistente = c.Boolean(nullable: false),
                        NotificarMensajeCoordinadorAsistente = c.Boolean(nullable: false),
                        NotificarMensajeCoordinadorCliente = c.Boolean(nullable: false),
                        NotificarMensajeCoordinadorProyecto = c.Boolean(nullable: false),
                        NotificarLlamadaCliente = c.Boolean(nullable: false),
                        NotificarLlamadaAsistente = c.Boolean(nullable: false),
                        NotificarLlamadaCoordinadorAsistente = c.Boolean(nullable: false),
                        NotificarLlamadaCoordinadorCliente = c.Boolean(nullable: false),
                        NotificarLlamadaCoordinadorProyecto = c.Boolean(nullable: false),
                        FechaHoraAlerta = c.DateTime(),
                        CorreoEnviado = c.Boolean(nullable: false),
                        FechaHoraReunionInicio = c.DateTime(),
                        FechaHoraReunionFin = c.DateTime(),
                        ProgramarInicioAtencion = c.Boolean(nullable: false),
                        ProgramarFinAtencion = c.Boolean(nullable: false),
                        PaginaElemento = c.String(maxLength: 150),
                        Intervalo = c.Int(nullable: false),
                        IdUsuarioAlerta = c.Int(nullable: false),
                        Objetivo = c.String(),
                        Actividades = c.String(),
                        Observaciones = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                        EnlaceGrabacion = c.String(maxLength: 250),
                    })
                .PrimaryKey(t => t.IdActividad);
            
            // IdTema and IdTema1 through IdTema5 are six required ints, so every row needs a value
            // in all six. The long run of columns from SolicitudRealizada to
            // AdjuntoInformeFinalPdf is typed int rather than boolean, so each can hold any
            // integer, not just 0 or 1. Confirmado, Aprobado, Cerrada and the other flags are
            // required booleans. IdActividadFormacionPadre is optional. Cuerpo is non-Unicode up
            // to 8000 characters, and Anotaciones is capped at 200.
            CreateTable(
                "pla.ActividadFormacion",
                c => new
                    {
                        IdActividadFormacion = c.Int(nullable: false, identity: true),
                        IdTipoActividad = c.Int(nullable: false),
                        IdAtencionServicio = c.Int(nullable: false),
                        IdTipoActividadFormacion = c.Int(nullable: false),
                        IdTema = c.Int(nullable: false),
                        EnlaceWeb = c.String(maxLength: 150),
                        Cuerpo = c.String(maxLength: 8000, unicode: false),
                        Etiquetas = c.String(maxLength: 150),
                        IdAsistenteRespaldo = c.Int(nullable: false),
                        IdTipoServicio = c.Int(nullable: false),
                        IdTipoSoporte = c.Int(),
                        IdTipoTecnologia = c.Int(),
                        IdTipoEstado = c.Int(nullable: false),
                        IdTipoLugarPresencial = c.Int(nullable: false),
                        IdTema1 = c.Int(nullable: false),
                        IdTema2 = c.Int(nullable: false),
                        IdTema3 = c.Int(nullable: false),
                        IdTema4 = c.Int(nullable: false),
                        IdTema5 = c.Int(nullable: false),
                        SolicitudRealizada = c.Int(nullable: false),
                        RequestLista = c.Int(nullable: false),
                        CuestionarioPendienteLlenado = c.Int(nullable: false),
                        CuestionarioRespondido = c.Int(nullable: false),
                        ExamenRespondido = c.Int(nullable: false),
                        ReunionProgramada = c.Int(nullable: false),
                        ReunionAtendida = c.Int(nullable: false),
                        AsistenteContactado = c.Int(nullable: false),
                        AsistenteSeleccionado = c.Int(nullable: false),
                        CertificadoEmitido = c.Int(nullable: false),
                        ProgramacionConcluida = c.Int(nullable: false),
                        InformeProgramacion = c.Int(nullable: false),
                        HojaCalculo = c.Int(nullable: false),
                        FormatoPdfHojaCalculo = c.Int(nullable: false),
                        InformeFinal = c.Int(nullable: false),
                        InformeFinalPdf = c.Int(nullable: false),
                        InformeFinalExcel = c.Int(nullable: false),
                        InformeProgramacionPdf = c.Int(nullable: false),
                        AdjuntoInformeProgramacionExcel = c.Int(nullable: false),
                        AdjuntoInformeFinalExcel = c.Int(nullable: false),
                        AdjuntoInformeFinalPdf = c.Int(nullable: false),
                        FechaInicioActividad = c.DateTime(),
                        FechaFinActividad = c.DateTime(),
                        FechaHoraInicioActividad = c.DateTime(),
                        FechaHoraFinActividad = c.DateTime(),
                        Confirmado = c.Boolean(nullable: false),
                        Aprobado = c.Boolean(nullable: false),
                        PagoConformidad = c.Boolean(nullable: false),
                        ConclusionTrabajo = c.Boolean(nullable: false),
                        EncuestaATrabajo = c.Boolean(nullable: false),
                        EncuestaACalificaTrabajo = c.Boolean(nullable: false),
                        SolicitaEncuestaATrabajo = c.Boolean(nullable: false),
                        Cambio = c.Int(nullable: false),
                        Cerrada = c.Boolean(nullable: false),
                        IdAccionCliente = c.Int(),
                        IdAccionAsistente = c.Int(),
                        IdSustentoCliente = c.Int(),
                        IdSustentoAsistente = c.Int(),
                        IdActividadFormacionPadre = c.Int(),
                        IdMotivoRechazo = c.Int(),
                        IdUsuarioCreador = c.Int(nullable: false),
                        IdPersonaGenera = c.Int(nullable: false),
                        IdPersonaRecibe = c.Int(nullable: false),
                        IdPersonaCanal = c.Int(nullable: false),
                        IdTipoDocumento = c.Int(),
                        Anotaciones = c.String(maxLength: 200),
                        Objetivo = c.String(),
                        Actividades = c.String(),
                        Observaciones = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdActividadFormacion);
            
            // CodigoSistema and CodigoAsistente are the only required strings, each non-Unicode
            // and at most 20 characters. The three correo columns allow 50 characters each. There
            // is no unique index on IdAsistente or IdEmpresa, so several control rows may point at
            // the same IdAsistente. Remunerativo, Natural, CuentaCorreoApoyo and
            // CuentaCorreoDominio are required flags.
            CreateTable(
                "Contabilidad.AsistenteControl",
                c => new
                    {
                        IdAsistenteControl = c.Int(nullable: false, identity: true),
                        IdAsistente = c.Int(nullable: false),
                        IdEmpresa = c.Int(nullable: false),
                        CodigoSistema = c.String(nullable: false, maxLength: 20, unicode: false),
                        CodigoAsistente = c.String(nullable: false, maxLength: 20, unicode: false),
                        Remunerativo = c.Boolean(nullable: false),
                        Natural = c.Boolean(nullable: false),
                        IdTipoComplejidad = c.Int(nullable: false),
                        IdTipoEstado = c.Int(nullable: false),
                        CorreoPersonal = c.String(maxLength: 50),
                        Correo = c.String(maxLength: 50),
                        CorreoApoyo = c.String(maxLength: 50),
                        CuentaCorreoApoyo = c.Boolean(nullable: false),
                        CuentaCorreoDominio = c.Boolean(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdAsistenteControl);
            
            // CiudadId and PaisId use fixedLength: true, which asks for a fixed-width string type
            // of 5 and 2 characters rather than a variable-length one. The flags EsCliente,
            // EsProveedor, EsEmpleado and EsPostulante are each required, and nothing makes them
            // exclusive, so one row can have several set at once. IdPersona is required, and
            // IdTipoDocumentoIdentidad may be null.
            CreateTable(
                "mae.Asistente",
                c => new
                    {
                        IdAsistente = c.Int(nullable: false, identity: true),
                        NombreCompleto = c.String(maxLength: 50),
                        NumeroDocumentoIdentidad = c.String(maxLength: 20),
                        RutaImagen = c.String(maxLength: 100),
                        NombreSecundario = c.String(maxLength: 20),
                        Visible = c.Boolean(nullable: false),
                        Habilitado = c.Boolean(nullable: false),
                        IdPersona = c.Int(nullable: false),
                        IdTipoEstado = c.Int(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                        DomicilioFiscal = c.String(maxLength: 100),
                        NombreContacto = c.String(maxLength: 100),
                        Web = c.String(maxLength: 50),
                        CorreoElectronico = c.String(maxLength: 50),
                        NumeroTelefonico = c.String(maxLength: 20),
                        NumeroTelefonicoMovil = c.String(maxLength: 20),
                        CiudadId = c.String(maxLength: 5, fixedLength: true),
                        PaisId = c.String(maxLength: 2, fixedLength: true),
                        IdTipoDocumentoIdentidad = c.Int(),
                        EsCliente = c.Boolean(nullable: false),
                        EsProveedor = c.Boolean(nullable: false),
                        EsEmpleado = c.Boolean(nullable: false),
                        EsPostulante = c.Boolean(nullable: false),
                        NumeroCuenta = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.IdAsistente);
            
            // PrecioHora and PrecioMinuto use the same precision 18 and scale 4 as
            // mae.PreciosActividad, so values copy between the two without losing digits. Vigente
            // is required, but no constraint stops two rows for one IdAsistenteControl from both
            // being true. IdHojaCotizacion and Secuencia are optional here.
            CreateTable(
                "Contabilidad.PreciosAsistenteControl",
                c => new
                    {
                        IdPreciosAsistenteControl = c.Int(nullable: false, identity: true),
                        IdHojaCotizacion = c.Int(),
                        IdPreciosActividad = c.Int(nullable: false),
                        IdAsistenteControl = c.Int(nullable: false),
                        FechaRegistro = c.DateTime(),
                        FechaHoraRegistro = c.DateTime(),
                        FechaHoraActivacion = c.DateTime(),
                        FechaHoraCierre = c.DateTime(),
                        PrecioHora = c.Decimal(nullable: false, precision: 18, scale: 4),
                        PrecioMinuto = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Vigente = c.Boolean(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                        ActivitydcPersonaRecibe = c.Int(),
                        Secuencia = c.Int(),
                    })
                .PrimaryKey(t => t.IdPreciosAsistenteControl);
            
            // The four totals are optional decimals with scale 4. The table neither computes nor
            // checks TotalComprobante against TotalOperaciones, TotalIgv or
            // TotalCargosDescuentosGlobales, so any value the writer stores is kept. Serie and
            // Numero are optional ints. IdComprobantePlantilla, IdPersonaEmisor, IdGlosa and
            // IdTipoComprobante are required. TipoFactura allows 2 characters and TotalLetra 250.
            // TipoPago and NumeroOperacionBancaria both have a maxLength of 128.
            CreateTable(
                "Facturacion.ComprobanteElectronico",
                c => new
                    {
                        IdComprobanteElectronico = c.Int(nullable: false, identity: true),
                        IdComprobantePlantilla = c.Int(nullable: false),
                        IdPersonaEmisor = c.Int(nullable: false),
                        IdPersonaCliente = c.Int(),
                        IdEmpresaCorporativo = c.Int(),
                        IdGlosa = c.Int(nullable: false),
                        IdNotaCreditoMotivo = c.Int(),
                        IdAsistenteControl = c.Int(),
                        IdDocumentoReferido = c.Int(),
                        IdComprobantePago = c.Int(),
                        IdPago = c.Int(),
                        IdEstadoComprobante = c.Int(),
                        TipoFactura = c.String(maxLength: 2),
                        FechaEmision = c.DateTime(),
                        NotaCobro = c.String(maxLength: 50),
                        CorreoCliente = c.String(maxLength: 50),
                        CorreoPersonal = c.String(maxLength: 50),
                        CorreoCorporativo = c.String(maxLength: 50),
                        FechaHoraEmision = c.DateTime(),
                        Serie = c.Int(),
                        Numero = c.Int(),
                        TotalOperaciones = c.Decimal(precision: 18, scale: 4),
                        TotalCargosDescuentosGlobales = c.Decimal(precision: 18, scale: 4),
                        TotalIgv = c.Decimal(precision: 18, scale: 4),
                        TotalComprobante = c.Decimal(precision: 18, scale: 4),
                        TotalLetra = c.String(maxLength: 250),
                        FechaHoraRegistro = c.DateTime(),
                        FechaHoraModificacion = c.DateTime(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                        IdTipoComprobante = c.Int(nullable: false),
                        TipoPago = c.String(maxLength: 128),
                        FechaPagoEstimada = c.DateTime(),
                        FechaPago = c.DateTime(),
                        NumeroOperacionBancaria = c.String(maxLength: 128),
                        MontoPagado = c.Decimal(precision: 18, scale: 4),
                    })
                .PrimaryKey(t => t.IdComprobanteElectronico);
            
            // The four source ids, IdActividad, IdActividadContratistaDetalle,
            // IdActividadFormacion and IdActividadFormacionModalidad, are all optional, so any mix
            // of them, including none, is accepted. PrecioUnitario and TotalOperacion keep scale
            // 4, while PrecioHora, PrecioMinuto and the Costo columns keep scale 2. So 1.2345 is
            // stored whole in PrecioUnitario but with two decimals in PrecioHora. Secuencia is
            // required, but it is not unique per IdComprobanteElectronico.
            CreateTable(
                "Facturacion.DetalleComprobanteElectronico",
                c => new
                    {
                        IdDetalleComprobanteElectronico = c.Int(nullable: false, identity: true),
                        IdComprobanteElectronico = c.Int(nullable: false),
                        IdActividad = c.Int(),
                        IdActividadContratistaDetalle = c.Int(),
                        IdActividadFormacion = c.Int(),
                        IdActividadFormacionModalidad = c.Int(),
                        Secuencia = c.Int(nullable: false),
                        Descripcion = c.String(),
                        Horas = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Minutos = c.Decimal(nullable: false, precision: 18, scale: 2),
                        UnidadMedida = c.String(),
                        PrecioUnitario = c.Decimal(nullable: false, precision: 18, scale: 4),
                        TotalOperacion = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CantidadPersonaInvolucrada = c.Int(),
                        PrecioHora = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PrecioMinuto = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Costo = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CostoAdicional = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CostoTotal = c.Decimal(nullable: false, precision: 18, scale: 2),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdDetalleComprobanteElectronico);

            // CantidadParticipantes and the four amounts are required, and the amounts use scale
            // 4. For example, 3 participants at 50.0000 with a 15.0000 discount could be stored as
            // TotalModalidad 150.0000 and TotalVenta 135.0000. No constraint checks that
            // arithmetic, though. FechaHoraCreacion is required, unlike the optional registration
            // dates in other tables.
            CreateTable(
                "Facturacion.ModalidadComprobanteElectronico",
                c => new
                    {
                        IdModalidadComprobanteElectronico = c.Int(nullable: false, identity: true),
                        IdComprobanteElectronico = c.Int(nullable: false),
                        Secuencia = c.Int(nullable: false),
                        IdActividadFormacionModalidad = c.Int(nullable: false),
                        CantidadParticipantes = c.Int(nullable: false),
                        PrecioUnitario = c.Decimal(nullable: false, precision: 18, scale: 4),
                        TotalModalidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        TotalDescuento = c.Decimal(nullable: false, precision: 18, scale: 4),
                        TotalVenta = c.Decimal(nullable: false, precision: 18, scale: 4),
                        FechaHoraCreacion = c.DateTime(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdModalidadComprobanteElectronico);
            
            // Apart from the key and the IdUsuario/IdEstado pair, each row has only a required
            // IdActividadFormacion. Nothing makes that column unique, so one IdActividadFormacion
            // can appear in many rows.
            CreateTable(
                "pla.ActividadFormacionPlataforma",
                c => new
                    {
                        IdActividadFormacionPlataforma = c.Int(nullable: false, identity: true),
                        IdActividadFormacion = c.Int(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdActividadFormacionPlataforma);

            // The three Porcentaje columns have precision 5 and scale 2, so they range up to
            // 999.99: 12.50 fits, while 1000 does not. The money columns have precision 18 and
            // scale 2. Actividad is non-Unicode up to 800 characters. FormatoPdf and Adjunto are
            // nullable here, although the same-named columns in Laboral.ActividadContratista are
            // required. IdTipoDocumentoLaboral and IdTipoTerminacion are required, and the reason
            // columns such as MototivoRenovacion are unbounded optional strings.
            CreateTable(
                "Laboral.DocumentoLaboral",
                c => new
                    {
                        IdDocumentoLaboral = c.Int(nullable: false, identity: true),
                        IdAsistenteControl = c.Int(nullable: false),
                        FechaInicio = c.DateTime(),
                        FechaFin = c.DateTime(),
                        Actividad = c.String(maxLength: 800, unicode: false),
                        Vigente = c.Boolean(nullable: false),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                        NumeroSerie = c.Int(nullable: false),
                        NumeroDocumento = c.Int(nullable: false),
                        IdTipoDocumentoLaboral = c.Int(nullable: false),
                        IdTipoTerminacion = c.Int(nullable: false),
                        FormatoPdf = c.Boolean(),
                        FechaEmision = c.DateTime(),
                        FechaLimitePago = c.DateTime(),
                        IdPeriodoLaboral = c.Int(),
                        MototivoRenovacion = c.String(),
                        Adjunto = c.Boolean(),
                        Anotaciones = c.String(),
                        PagoHonorariosTotal = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DeduccionElectronica = c.Boolean(nullable: false),
                        AumentoSueldo = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PorcentajeAumentoSueldo = c.Decimal(nullable: false, precision: 5, scale: 2),
                        AumentoAsignacion = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PorcentajeAumentoAsignacion = c.Decimal(nullable: false, precision: 5, scale: 2),
                        BonificacionEspecial = c.Boolean(nullable: false),
                        PorcentajeBonificacionEspecial = c.Decimal(nullable: false, precision: 5, scale: 2),
                        PorcentajeBonificacionEspecialPersonaNatural = c.Decimal(nullable: false, precision: 5, scale: 2),
                        FechaEvaluacionHonorario = c.DateTime(),
                        IdPeriodoLaboralHonorario = c.Int(),
                        MototivoHonorario = c.String(),
                        MotivoAumentoSueldoAsignacionBonificacion = c.String(),
                        SustancialColaboradorHonorario = c.Boolean(),
                        CondicionBonificacionEspecial = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.IdDocumentoLaboral);
            
            // IdMonedaSunat is an unbounded string column, not an int, so whatever code is placed
            // there is stored as text. Descripcion is optional as well, and only the identity key
            // is guaranteed to hold a value.
            CreateTable(
                "Facturacion.Moneda",
                c => new
                    {
                        IdMoneda = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        IdMonedaSunat = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdMoneda);
            
            // Objetivo1 to Objetivo7 and Actividad1 to Actividad7 are fourteen separate unbounded
            // optional strings, apart from the single Objetivo capped at 400. The seven flags from
            // ProgramaModalidad through ActividadPlanificada are required, as is HoraManual.
            // IdAsistenteApoyo is required here, while the same-named column in pla.Actividad is
            // optional. Atendida and Anulada are required ints.
            CreateTable(
                "pla.PedidoFormacion",
                c => new
                    {
                        IdPedidoFormacion = c.Int(nullable: false, identity: true),
                        Cuerpo = c.String(maxLength: 8000, unicode: false),
                        Objetivo = c.String(maxLength: 400),
                        Etiquetas = c.String(maxLength: 150),
                        IdTipoServicio = c.Int(nullable: false),
                        IdTipoSoporte = c.Int(),
                        IdTipoTecnologia = c.Int(),
                        IdTipoEstado = c.Int(nullable: false),
                        Atendida = c.Int(nullable: false),
                        Anulada = c.Int(nullable: false),
                        UrlAnydesk = c.String(maxLength: 150),
                        UrlSuhosin = c.String(maxLength: 150),
                        IdTipoPrioridad = c.Int(),
                        IdActividadFormacionPadre = c.Int(),
                        IdMotivoRechazo = c.Int(),
                        IdPersonaGenera = c.Int(nullable: false),
                        IdPersonaRecibe = c.Int(nullable: false),
                        IdPersonaCanal = c.Int(nullable: false),
                        IdAsistenteApoyo = c.Int(nullable: false),
                        IdTema1 = c.Int(nullable: false),
                        IdTema2 = c.Int(nullable: false),
                        IdTema3 = c.Int(nullable: false),
                        IdTema4 = c.Int(nullable: false),
                        IdTema5 = c.Int(nullable: false),
                        IdTipoDocumento = c.Int(),
                        IdTipoActividadFormacion = c.Int(nullable: false),
                        IdTipoActividadFormacionAprueba = c.Int(),
                        FechaRequerida = c.DateTime(),
                        FechaAtencion = c.DateTime(),
                        FechaAprueba = c.DateTime(),
                        HoraManual = c.Boolean(nullable: false),
                        FechaReunion = c.DateTime(),
                        FechaReunionFin = c.DateTime(),
                        EnlaceConexion = c.String(maxLength: 250),
                        ProgramaModalidad = c.Boolean(nullable: false),
                        ActividadSincronica = c.Boolean(nullable: false),
                        ActividadAsincronica = c.Boolean(nullable: false),
                        ActividadPracticas = c.Boolean(nullable: false),
                        Programacion = c.Boolean(nullable: false),
                        FlujoProcesos = c.Boolean(nullable: false),
                        ActividadPlanificada = c.Boolean(nullable: false),
                        IdTipoLugarPresencial = c.Int(nullable: false),
                        Objetivo1 = c.String(),
                        Objetivo2 = c.String(),
                        Objetivo3 = c.String(),
                        Objetivo4 = c.String(),
                        Objetivo5 = c.String(),
                        Objetivo6 = c.String(),
                        Objetivo7 = c.String(),
                        Actividad1 = c.String(),
                        Actividad2 = c.String(),
                        Actividad3 = c.String(),
                        Actividad4 = c.String(),
                        Actividad5 = c.String(),
                        Actividad6 = c.String(),
                        Actividad7 = c.String(),
                        Observaciones = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdPedidoFormacion);
                
            // NumeroPorcentaje and MontoDescuento are required, scale-4 decimals, and each is
            // stored as given. For example, 10.0000 against a base of 250.0000 might go with
            // 25.0000, but the table does not derive one from the other. TipoDescuento is
            // non-Unicode and at most 5 characters. Fecha and Secuencia are required.
            CreateTable(
                "Facturacion.ComprobanteDescuento",
                c => new
                    {
                        IdComprobanteDescuento = c.Int(nullable: false, identity: true),
                        IdComprobanteElectronico = c.Int(nullable: false),
                        Secuencia = c.Int(nullable: false),
                        Fecha = c.DateTime(nullable: false),
                        TipoDescuento = c.String(maxLength: 5, unicode: false),
                        Descripcion = c.String(),
                        NumeroPorcentaje = c.Decimal(nullable: false, precision: 18, scale: 4),
                        MontoDescuento = c.Decimal(nullable: false, precision: 18, scale: 4),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdComprobanteDescuento);
            
            // This lookup table has the same four-column shape as ser.TipoSolicitudServicio, with
            // an optional, unbounded Descripcion.
            CreateTable(
                "mae.TipoActividad",
                c => new
                    {
                        IdTipoActividad = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdTipoActividad);
            
            // IdSolicitudServicio, IdAsistente and Secuencia are required, while
            // IdSolicitudServicioHija and IdMotivoRechazo may be null. The price pair uses
            // precision 18 and scale 4, matching Contabilidad.PreciosAsistenteControl. Vigente is
            // required, and no constraint limits how many rows per IdSolicitudServicio have it
            // set. SustentoValoracion is unbounded.
            CreateTable(
                "ser.HojaCotizacion",
                c => new
                    {
                        IdHojaCotizacion = c.Int(nullable: false, identity: true),
                        IdSolicitudServicio = c.Int(nullable: false),
                        IdSolicitudServicioHija = c.Int(),
                        IdAsistente = c.Int(nullable: false),
                        Secuencia = c.Int(nullable: false),
                        FechaRegistro = c.DateTime(),
                        FechaHoraRegistro = c.DateTime(),
                        FechaHoraActivacion = c.DateTime(),
                        FechaHoraCierre = c.DateTime(),
                        PrecioHora = c.Decimal(nullable: false, precision: 18, scale: 4),
                        PrecioMinuto = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Vigente = c.Boolean(nullable: false),
                        IdMotivoRechazo = c.Int(),
                        SustentoValoracion = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdHojaCotizacion);
            
            // Only the identity key and an optional, unbounded Descripcion make up this table,
            // with no IdUsuario/IdEstado pair.
            CreateTable(
                "Facturacion.TipoComprobante",
                c => new
                    {
                        IdTipoComprobante = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                    })
                .PrimaryKey(t => t.IdTipoComprobante);
            
            // This last table in Up repeats the lookup shape of mae.TipoActividad and
            // pla.Modalidad: a key, Descripcion, IdUsuario and IdEstado.
            CreateTable(
                "pla.TipoTecnologia",
                c => new
                    {
                        IdTipoTecnologia = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(),
                        IdUsuario = c.Int(nullable: false),
                        IdEstado = c.Int(),
                    })
                .PrimaryKey(t => t.IdTipoTecnologia);
            
        }
        
        /// <summary>
        /// Down undoes the migration in two phases: all DropIndex calls are queued first, then all
        /// DropTable calls. With no explicit name, EF6 forms an index name as IX_ followed by the
        /// columns joined with underscores, so {"A", "B"} would give IX_A_B. Dropping a table
        /// removes its rows as well, so running Down discards the data held in all thirty tables.
        /// Down uses no state set by Up.
        /// </summary>
        public override void Down()
        {
            // Each DropIndex passes a schema-qualified table and a one-element column array. Here
            // the derived index name is IX_IdSolicitudServicio on ser.EstadoSolicitudServicio.
            DropIndex("ser.EstadoSolicitudServicio", new[] { "IdSolicitudServicio" });
            DropIndex("Laboral.ActividadContratistaDetalle", new[] { "IdActividadContratista" });
            DropIndex("Facturacion.DetalleComprobanteElectronico", new[] { "IdComprobanteElectronico" });
            DropIndex("Laboral.DocumentoLaboral", new[] { "IdAsistenteControl" });
            // These three calls remove indexes from ser.SolicitudServicio, one per column:
            // IX_IdPersonaCliente, IX_IdTipoEstado and IX_IdTipoSolicitudServicio. Because index
            // names are scoped to their table, the same IX_IdTipoEstado name also appears later
            // for other tables.
            DropIndex("ser.SolicitudServicio", new[] { "IdPersonaCliente" });
            DropIndex("ser.SolicitudServicio", new[] { "IdTipoEstado" });
            DropIndex("ser.SolicitudServicio", new[] { "IdTipoSolicitudServicio" });
            DropIndex("pla.ActividadFormacionModalidad", new[] { "IdActividadFormacion" });
            DropIndex("pla.Modalidad", new[] { "IdActividadFormacion" });
            DropIndex("Laboral.ActividadContratista", new[] { "IdActividadFormacion" });
            // Two ActividadFormacion indexes are listed here, and four more on the same table come
            // further down. An index name depends only on its column, so this call targets
            // IX_IdAtencionServicio.
            DropIndex("pla.ActividadFormacion", new[] { "IdAtencionServicio" });
            DropIndex("pla.ActividadFormacion", new[] { "IdTema" });
            // These four calls clear the single-column indexes on Contabilidad.AsistenteControl,
            // named from their columns: IX_IdAsistente, IX_IdEmpresa, IX_IdTipoEstado and
            // IX_IdTipoComplejidad.
            DropIndex("Contabilidad.AsistenteControl", new[] { "IdAsistente" });
            DropIndex("Contabilidad.AsistenteControl", new[] { "IdEmpresa" });
            DropIndex("Contabilidad.AsistenteControl", new[] { "IdTipoEstado" });
            DropIndex("Contabilidad.AsistenteControl", new[] { "IdTipoComplejidad" });
            DropIndex("pla.ActividadFormacion", new[] { "IdTipoActividad" });
            DropIndex("pla.ActividadFormacion", new[] { "IdTipoActividadFormacion" });
            DropIndex("pla.ActividadFormacion", new[] { "IdTipoEstado" });
            DropIndex("Laboral.ActividadContratista", new[] { "IdTipoEstado" });
            DropIndex("Laboral.ActividadContratista", new[] { "IdTipoDocumentoAplicar" });
            DropIndex("pla.PedidoFormacion", new[] { "IdTipoActividadFormacion" });
            DropIndex("pla.PedidoFormacion", new[] { "IdTipoEstado" });
            // These two calls remove the indexes on mae.Asistente for IdPersona and IdTipoEstado.
            DropIndex("mae.Asistente", new[] { "IdPersona" });
            DropIndex("mae.Asistente", new[] { "IdTipoEstado" });
            // The three PreciosAsistenteControl indexes are removed here, each named from a single
            // column. For example, { "IdHojaCotizacion" } becomes IX_IdHojaCotizacion.
            DropIndex("Contabilidad.PreciosAsistenteControl", new[] { "IdHojaCotizacion" });
            DropIndex("Contabilidad.PreciosAsistenteControl", new[] { "IdPreciosActividad" });
            DropIndex("Contabilidad.PreciosAsistenteControl", new[] { "IdAsistenteControl" });
            // Five calls in a row remove the indexes on Facturacion.ComprobanteElectronico. The
            // two indexes on optional columns, IdPersonaCliente and IdEmpresaCorporativo, are
            // removed the same way as those on required ones.
            DropIndex("Facturacion.ComprobanteElectronico", new[] { "IdComprobantePlantilla" });
            DropIndex("Facturacion.ComprobanteElectronico", new[] { "IdPersonaCliente" });
            DropIndex("Facturacion.ComprobanteElectronico", new[] { "IdEmpresaCorporativo" });
            DropIndex("Facturacion.ComprobanteElectronico", new[] { "IdNotaCreditoMotivo" });
            DropIndex("Facturacion.ComprobanteElectronico", new[] { "IdAsistenteControl" });
            DropIndex("Facturacion.DetalleComprobanteElectronico", new[] { "IdActividad" });
            DropIndex("Facturacion.DetalleComprobanteElectronico", new[] { "IdActividadContratistaDetalle" });
            // This index on pla.ActividadFormacion covers IdActividadFormacionPadre, a column that
            // stores the key of another ActividadFormacion row by value.
            DropIndex("pla.ActividadFormacion", new[] { "IdActividadFormacionPadre" });
            DropIndex("pla.ActividadFormacionModalidad", new[] { "IdModalidad" });
            DropIndex("pla.PedidoFormacion", new[] { "IdActividadFormacionPadre" });
            // These two calls remove indexes from Facturacion.ModalidadComprobanteElectronico,
            // named IX_IdComprobanteElectronico and IX_IdActividadFormacionModalidad.
            DropIndex("Facturacion.ModalidadComprobanteElectronico", new[] { "IdComprobanteElectronico" });
            DropIndex("Facturacion.ModalidadComprobanteElectronico", new[] { "IdActividadFormacionModalidad" });
            DropIndex("pla.ActividadFormacionPlataforma", new[] { "IdActividadFormacion" });
            DropIndex("Facturacion.DetalleComprobanteElectronico", new[] { "IdModalidadComprobanteElectronico" });
            // The tables are dropped in the same order Up created them. Up declares no foreign
            // keys between these tables, so no constraint from this migration forces one drop
            // ahead of another.
            DropTable("mae.TipoDocumentoIdentificacion");
            DropTable("mae.TipoEstado");
            DropTable("mae.ComprobanteSunat");
            DropTable("mae.PreciosActividad");
            DropTable("ser.ContactoCanal");
            DropTable("ser.EstadoSolicitudServicio");
            // Dropping ser.SolicitudServicio also deletes every value in IdHojaCotizacion and
            // IdSolicitudServicioHija. Other tables kept those ids only as plain integers, so
            // nothing cascades from this drop.
            DropTable("ser.SolicitudServicio");
            DropTable("ser.TipoSolicitudServicio");
            DropTable("pla.ActividadFormacionModalidad");
            DropTable("pla.Modalidad");
            DropTable("Laboral.ActividadContratista");
            DropTable("Laboral.ActividadContratistaDetalle");
            DropTable("Laboral.ActividadContratistaDetalleElimina");
            DropTable("pla.Actividad");
            // pla.ActividadFormacion is dropped before Contabilidad.AsistenteControl, even though
            // it holds IdAsistenteRespaldo and other ids by value. Without foreign keys, the
            // database accepts this order.
            DropTable("pla.ActividadFormacion");
            DropTable("Contabilidad.AsistenteControl");
            DropTable("mae.Asistente");
            DropTable("Contabilidad.PreciosAsistenteControl");
            // These drops remove the billing data: the comprobante headers, their detail lines and
            // their modalidad lines. Facturacion.ComprobanteDescuento follows a few lines later.
            // Down has no step that copies these rows elsewhere first.
            DropTable("Facturacion.ComprobanteElectronico");
            DropTable("Facturacion.DetalleComprobanteElectronico");
            DropTable("Facturacion.ModalidadComprobanteElectronico");
            DropTable("pla.ActividadFormacionPlataforma");
            DropTable("Laboral.DocumentoLaboral");
            DropTable("Facturacion.Moneda");
            DropTable("pla.PedidoFormacion");
            DropTable("Facturacion.ComprobanteDescuento");
            DropTable("mae.TipoActividad");
            DropTable("ser.HojaCotizacion");
            DropTable("Facturacion.TipoComprobante");
            // This is the last queued operation. Once it runs, none of the thirty tables created
            // by Up remains in the database.
            DropTable("pla.TipoTecnologia");
        }
    }
}
