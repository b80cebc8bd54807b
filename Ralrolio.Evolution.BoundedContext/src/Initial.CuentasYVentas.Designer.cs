namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201101010000000_Initial"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return "H4sIAAAAAAAEAO1c/XPcthH9PX+FRj950Gk41Ueii32Jr/1VY8cWkyizE4+DAxekIh5ABgRp81fvKwASAPFI8HQkFfeiiSPuQ9jF7tu3i6O+u3n+/QK9Gf3B0hBmiR+I1M89IVYalVnEy/2l2O2+2QAA4JodqHCbiMfBnWEaiO4i/Y1K0QOu+VOJM5FF66U3+/U7iSAd2K3WlNlozZLgRWySWPN+gKL+ERBRhN58CDihiKPFglERCIRTpCCnIKI4TD8b8XPIljBgiI+1bvcxBBE+viLRaosQ7jGSzUyI3xN81VMCGH331YLEyKraAUvEEm3wB/scGGxRnPKo8SrkmIm2IaHYCN/H4RZ9hjFK4pC8RPEWJQA8J08IUA/94/32h+5SJF//SFm2XQtCmYuD/xIcJIJ1vVPjVOUohq+gQAAL+EuyUtDbJTHQZWZl1yALunfBOGqa1W3ZObmn2b1eOUtoT82ta/QmI+Am7nXz2zRVk9PuG9NW09s6XW+41g/OX1eryixkICCxit8l9lawI3y1tmq6d2U6fnXFRFWBhQwEJE7rt8S87hdYjtoaLYMc2G1PsATxGr9BdiQVAUY0IQ+wuq3g2Mp2TLsb1DYEDTJg9z7CWTPZHU6wioCbJNTtiWKOEzDt7iARnRBOcs4uJOK+wTsTdxCJLghnN0f3ElE/b7oTcQ2BQIhwL7ymLzSzcQBO7Ky4AUFCiHB/mDQrbrRwGE7sjHmXIGE0qD8MmgU3XDOMJXbcfEKQMBrUHwbNgju2GcYSO26eJEgYdeS4CzULbtl2GEvsuHmfIGHUKd441x+RW/YdxhI7bj4lSBh15LiLMg9u2bcYS+y4+ZwgYdSp45Df4q76IlCS2HHzRUHCqCvHXT6KuxCEQElix82jBAmjrhz3+SjuQhACJYkdN18XJIy6cpyFo7gLQQiUJHbcfF+QMOrKcZaP4i4PQaAksePm+4OEUVeO23wUdyEIgZLEjpsfDhJGXTnu8lHchSAESmJEHB0owD5B3TzKCpxmQyOAQ9AUhA84g05B+oCz5hSkDzhrT0H6gLP6FKQPOAtPQfqAM/0UpA84K09B+oAz/xSkDzgLUEH6gDMBFaQPOCtQQfqAMwIVpA84M1BB+oCzAxWkDzhLUEH6gDMGFaQPOFMC+gAZ75p8oF+AsBYVpE84U1BB+oSzBhWkTzhrUEH6hLMKFaRPOKtQQfqEM/4UpE84C1BB+oQzARWkTzgrUEH6hDMCFaRPOENQQfqEMwUVpE84O1BB+oSzBBWkTzhjUEH6hDMFv3TYQ3H7ShhE8lFsDaM7//2774Uh0BcfeOLPz8Cx6MOxyf8B6qNPAdAAAA==";
            }
        }
        
        string IMigrationMetadata.GeneratedResx
        {
            get { return GetResourceString("Resources.Initial.resx"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "Cuentas.CuentasAFI",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Activo = c.Boolean(nullable: false),
                        CuentaId = c.Int(nullable: false),
                        EmpresaId = c.Int(),
                        EjercicioId = c.Int(),
                    }
            );
            CreateTable(
                "Cuentas.Plantillas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Nombre = c.String(),
                        Descripcion = c.String(),
                        EmpresaId = c.Int(),
                        TipoId = c.Int(nullable: false),
                    }
            );
            CreateTable(
                "Cuentas.Cuentas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CuentaPadreId = c.Int(),
                        Debe = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Haber = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Nivel = c.Int(nullable: false),
                        Tipo = c.Int(nullable: false),
                        EmpresaId = c.Int(),
                        EjercicioId = c.Int(),
                    }
            );
            CreateTable(
                "ventas.Consecutivo",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Anio = c.Int(nullable: false),
                        Mes = c.Int(nullable: false),
                        Facturas = c.Int(nullable: false),
                        NotasCredito = c.Int(nullable: false),
                        NotasDebito = c.Int(nullable: false),
                        Recibos = c.Int(nullable: false),
                        Pedidos = c.Int(nullable: false),
                        Cotizaciones = c.Int(nullable: false),
                        Remisiones = c.Int(nullable: false),
                        Compras = c.Int(nullable: false),
                        Devoluciones = c.Int(nullable: false),
                        EmpresaId = c.Int(),
                    }
            );
            CreateTable(
                "ventas.Customer",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Tipo = c.Int(nullable: false),
                        Estado = c.Int(nullable: false),
                        FechaAlta = c.DateTime(nullable: false),
                        Nombre = c.String(),
                        DiasCredito = c.Int(nullable: false),
                        EmpresaId = c.Int(),
                    }
            );
            CreateTable(
                "ventas.Producto",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FechaAlta = c.DateTime(nullable: false),
                        Precio = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Nombre = c.String(),
                        Existencia = c.Int(nullable: false),
                        EmpresaId = c.Int(),
                    }
            );
            CreateTable(
                "ventas.VentaDetalle",
                c => new
                    {
                        VentaId = c.Int(nullable: false),
                        Cantidad = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Precio = c.Decimal(nullable: false, precision: 18, scale: 4),
                        Importe = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ProductoId = c.Int(nullable: false),
                    }
            );
            CreateTable(
                "ventas.Venta",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CustomerId = c.Int(nullable: false),
                        Estado = c.Int(nullable: false),
                    }
            );
        }
    }
}
