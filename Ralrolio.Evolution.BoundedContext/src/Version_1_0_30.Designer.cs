using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
#pragma warning disable 1591

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    public sealed partial class Version_1_0_30 : DbMigration, IMigrationMetadata
    {
        private static object CargoColumns(ColumnBuilder c)
        {
            return new
                {
                    CargoId = c.Int(nullable: false, identity: true),
                    CargoNombre = c.String(),
                    CargoArea = c.Int(nullable: false),
                    CargoNivelGerencial = c.Int(nullable: false),
                    CargoDescripcion = c.String(),
                    CargoAUsuarioId = c.DateTime(),
                    CargoFAltaUsr = c.DateTime(),
                    CargoFModifUsr = c.String(),
                    CargoEstadoRegistro = c.Int(nullable: false),
                };
        }
        
        private static object TpnColumns(ColumnBuilder c)
        {
            return new
                {
                    TpnId = c.Int(nullable: false, identity: true),
                    TpnNombre = c.String(),
                    TpnDescripcio = c.String(),
                    TpnUsuarioTpn = c.String(),
                    TpnHostName = c.String(),
                    TpnHostDireccion = c.String(),
                    TpnAppPath = c.String(),
                    TpnArchNombre = c.String(),
                    TpnArchRuta = c.String(),
                    TpnDocuModulo = c.Int(nullable: false),
                };
        }
        
        private static object ClpColumns(ColumnBuilder c)
        {
            return new
                {
                    ClpId = c.Int(nullable: false, identity: true),
                    ClpNombre = c.String(),
                    ClpDescripcio = c.String(),
                    ClpUsuarioTpn = c.String(),
                    ClpHostName = c.String(),
                    ClpHostDireccion = c.String(),
                    ClpAppPath = c.String(),
                    ClpArchNombre = c.String(),
                    ClpArchRuta = c.String(),
                    ClpRutaLogoEmpr = c.String(),
                    ClpRutaIsoTpn = c.String(),
                    ClpSincBidireccional = c.String(),
                    ClpSincCertificado = c.String(),
                    ClpDocuModulo = c.Int(nullable: false),
                };
        }
        
        private static object ClnColumns(ColumnBuilder c)
        {
            return new
                {
                    ClnId = c.Int(nullable: false, identity: true),
                    ClnCodigo = c.String(),
                    ClnPrioridad = c.String(),
                    ClnRucNegocio = c.String(),
                    ClnFechaCreacio = c.DateTime(),
                    ClnFechaModifi = c.String(),
                    ClnLegalRazonSo = c.String(),
                    ClnLegalNombre = c.String(),
                    ClnLegalRuc = c.String(),
                    ClnLegalTipoDocumento = c.String(),
                    ClnLegalNombEmprLarg = c.String(),
                    ClnLegalNombEmprCort = c.String(),
                    ClnLegalCoSupt = c.String(),
                    ClnATTHrApertura = c.String(),
                    ClnATTHrCierre = c.String(),
                    ClnFechIniAtenc = c.DateTime(),
                    ClnATTUsuId = c.Int(nullable: false),
                    ClnUsReference = c.String(),
                    ClnATTTecnId = c.Int(nullable: false),
                    ClnUsSurname = c.String(),
                    ClnUsName = c.String(),
                    ClnUsLangKey = c.String(),
                    ClnUsImageUrl = c.String(),
                    ClnTpnTipoPersoNatu = c.String(),
                    ClnTpnIdentTpn = c.String(),
                    ClnTpnFechEmisDocu = c.DateTime(),
                    ClnTpnFechaLictTpn = c.String(),
                    ClnGrpNuProfile = c.String(),
                    ClnAUsuarioId = c.String(),
                    ClnVersion = c.Int(nullable: false),
                };
        }
        
        private static object ClsnColumns(ColumnBuilder c)
        {
            return new
                {
                    ClsnId = c.Int(nullable: false, identity: true),
                    ClsnCodigo = c.String(),
                    ClsnUsReference = c.String(),
                    ClsnUsSurname = c.String(),
                    ClsnFechaCreacio = c.DateTime(),
                    ClsnFechaModifi = c.DateTime(),
                    ClsnFAltaUsr = c.DateTime(),
                    ClsnFModifUsr = c.DateTime(),
                    ClsnFEliminUsr = c.DateTime(),
                    ClsnATTHrApertura = c.DateTime(),
                    ClsnATTHrCierre = c.DateTime(),
                    ClsnLegalNombEmprLarg = c.String(),
                    ClsnAUsuarioId = c.Int(nullable: false),
                };
        }
    }
}
