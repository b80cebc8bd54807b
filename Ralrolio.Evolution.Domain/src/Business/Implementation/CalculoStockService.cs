using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Domain.Business.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Business.Implementation
{
  public class CalculoStockService : ICalculoStockService, IDbContextScoped
  {
    private readonly IRepositoryFactory RepositoryFactory;

    public CalculoStockService(IRepositoryFactory repositoryFactory)
    {
      RepositoryFactory = repositoryFactory;
    }

    /// <summary>
    /// Realiza una entrada en el stock de un artículo en un almacén determinado
    /// </summary>
    /// <param name="articulo">artículo sobre el que realizar la entrada a stock</param>
    /// <param name="almacenDestino">almacén de destino en el que añadir la tirada o unidades</param>
    /// <param name="cantidad">unidades del artículo que se añaden al almacén de destino</param>
    /// <param name="precio">precio de las unidades que entran</param>
    public void EntradaDeStock(Articulo articulo,
                               Almacen almacenDestino,
                               double cantidad,
                               double precio)
    {
      if (articulo == null) throw new ArgumentNullException("articulo");
      if (almacenDestino == null) {
        throw new ArgumentNullException("almacenDestino");
      }

      // Packages are matched by article Id, and only the first match is updated.
      var paqueteArticulo = almacenDestino.PaquetesArticulos
        .Where(x => x.Articulo.Id == articulo.Id).FirstOrDefault();

      // The first entry into this warehouse creates the package and attaches it before the
      // quantities are applied.
      if (paqueteArticulo == null)
      {
        paqueteArticulo = PaqueteArticuloFactory.CreatePaqueteArticulo();
        paqueteArticulo.Articulo = articulo;

        almacenDestino.PaquetesArticulos.Add(paqueteArticulo);
      }

      // The double quantity is truncated to int, so 2.7 adds 2. The stock changes after the
      // weighted average is computed.
      articulo.PrecioMedioPonderado = this.CalcularPrecioMedioPonderado(articulo, cantidad, precio);
      paqueteArticulo.Articulo.Stock += (int)cantidad;
      // An empty Cantidad is treated as starting from the incoming quantity.
      paqueteArticulo.Cantidad = (int)(paqueteArticulo.Cantidad.HasValue ? paqueteArticulo.Cantidad.Value + cantidad : cantidad);

      // The package is saved before the warehouse that holds it.
      this.RepositoryFactory.SaveOrUpdate(paqueteArticulo);
      this.RepositoryFactory.SaveOrUpdate(almacenDestino);
    }

    /// <summary>
    /// Realiza una salida del stock de un artículo en un almacén determinado
    /// </summary>
    /// <param name="articulo">artículo sobre el que realizar la salida de stock</param>
    /// <param name="almacenOrigen">almacén de origen del que salen las unidades de la tirada</param>
    /// <param name="cantidad">unidades del artículo que se restan del almacén de origen</param>
    /// <param name="precio">precio de las unidades que salen</param>
    public void SalidaDeStock(Articulo articulo,
                              Almacen almacenOrigen,
                              double cantidad,
                              double precio)
    {
      if (articulo == null) throw new ArgumentNullException("articulo");
      if (almacenOrigen == null) throw new ArgumentNullException("almacenOrigen");

      var paqueteArticulo = almacenOrigen.PaquetesArticulos.Where(x => x.Articulo.Id == articulo.Id).FirstOrDefault();

      // Unlike an entry, an exit never creates a package; a warehouse without one for this article
      // throws.
      if (paqueteArticulo == null)
        throw new Exception(string.Format("No existen paquetes para el artículo correspondiente en el Almacén {0}",
          almacenOrigen.Nombre));

      if (paqueteArticulo != null && paqueteArticulo.Articulo != null && paqueteArticulo.Articulo.Tipo != null)
      {
        // The check compares this package's Cantidad against the quantity. When Articulo or Tipo
        // is null, the whole block is skipped and nothing is changed or saved.
        if (!paqueteArticulo.Articulo.Tipo.PermiteStockNegativo && (paqueteArticulo.Cantidad ?? 0) < cantidad)
          throw new Exception(string.Format("No se permite Stock negativo para este artículo. Stock disponible en este almacén: {0}",
            paqueteArticulo.Cantidad ?? 0));

        // The exit reuses the entry formula with negative units, so the removed value is
        // subtracted at the exit price.
        articulo.PrecioMedioPonderado = this.CalcularPrecioMedioPonderado(articulo, cantidad * -1, precio);
        paqueteArticulo.Articulo.Stock -= (int)cantidad;
        paqueteArticulo.Cantidad -= (int)cantidad;

        this.RepositoryFactory.SaveOrUpdate(paqueteArticulo);
        this.RepositoryFactory.SaveOrUpdate(almacenOrigen);
      }
    }

    /// <summary>
    /// BuscarArticulosInventariables
    /// Busca los artículos que coinciden con una palabra clave en la descripción
    /// </summary>
    /// <param name="Busqueda">Palabra clave a buscar</param>
    /// <returns>Array de artículos que cumplen la condición</returns>
    public IList<Articulo> BuscarArticulosInventariables(string Busqueda, int empresaId, bool tieneMovimientoStockSalida)
    {
        DirectSpecification<Articulo> specification = new DirectSpecification<Articulo>(x =>
            x.Empresa.Id == empresaId && 
            ((!tieneMovimientoStockSalida) || (x.PermiteStockNegativo) || (x.Stock > 0)) &&
            x.Inventariable &&
            (x.Codigo.Contains(Busqueda) ||
            x.Codigo2.Contains(Busqueda) ||
            x.Codigo3.Contains(Busqueda) ||
            x.Descripcion.Contains(Busqueda) ||
            x.DescripcionAmpliada.Contains(Busqueda)));

        // ToList never returns null here, so the result is always a list, possibly empty.
        return this.RepositoryFactory.GetAllMatching(specification).ToList() ?? new List<Articulo>();
    }

    /// <summary>
    /// BuscarArticulos
    /// Busca los artículos que coinciden con una palabra clave en la descripción
    /// </summary>
    /// <param name="Busqueda">Palabra clave a buscar</param>
    /// <returns>Array de artículos que cumplen la condición</returns>
    public IList<Articulo> BuscarArticulos(string Busqueda, int empresaId, bool tieneMovimientoStockSalida)
    {
        DirectSpecification<Articulo> specification = new DirectSpecification<Articulo>(x =>
            x.Empresa.Id == empresaId &&
            ((!tieneMovimientoStockSalida) || (x.PermiteStockNegativo) || (x.Stock > 0)) &&
            (x.Codigo.Contains(Busqueda) ||
            x.Codigo2.Contains(Busqueda) ||
            x.Codigo3.Contains(Busqueda) ||
            x.Descripcion.Contains(Busqueda) ||
            x.DescripcionAmpliada.Contains(Busqueda)));

        // Same search as BuscarArticulosInventariables but without the Inventariable filter.
        return this.RepositoryFactory.GetAllMatching(specification).ToList() ?? new List<Articulo>();
    }

    public double CalcularPrecioMedioPonderado(Articulo articulo, double unidades, double precio)
    {
        // Weighted average of the current stock and the moved units. For example, 10 units at 5
        // plus 10 units at 8 gives (50 + 80) / 20 = 6.5. When stock plus units is zero, the
        // divisor becomes 1, so the result is the numerator itself rather than a division by zero.
        return (((articulo.Stock * articulo.PrecioMedioPonderado) + (unidades * precio)) / (articulo.Stock + unidades == 0 ? 1 : articulo.Stock + unidades));
    }
  }
}
