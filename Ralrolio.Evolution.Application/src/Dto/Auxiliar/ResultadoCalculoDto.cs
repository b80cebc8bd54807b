using System.Collections.Generic;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Application.Dto.Auxiliar
{
    // Para guardar un resultado de un calculo
    public class ResultadoCalculoDto
    {
        #region Constructores

        /// <summary>
        /// Contructor por defecto
        /// </summary>
        public ResultadoCalculoDto()
        {
            // Columns get no configuration here: all are hidden, with zero width and null titles,
            // until set.
            Lineas = new List<LineaResultadoCalculoDto>();
        }

        /// <summary>
        /// Contructor recibiendo como parametro el titulo de la columna 1
        /// </summary>
        public ResultadoCalculoDto(string tituloC1)
        {
	        // A default two-column layout: the caller's title on the first column and a fixed
	        // "Resultado" title on the second, with widths 225 and 350; columns 3 to 6 stay
	        // hidden.
	        Columna01Tamanyo = 225;
            Columna01Visible = true;
            Columna01Titulo = tituloC1;

            Columna02Tamanyo = 350;
            Columna02Visible = true;
            Columna02Titulo = "Resultado";

            Lineas = new List<LineaResultadoCalculoDto>();
        }

        #endregion

        // Fichero de resultados
        public FileDto FicheroResultante { get; set; }

        // Lineas del resultado
        public IList<LineaResultadoCalculoDto> Lineas { get; set; }

        // Flag de columnas visibles
        public bool Columna01Visible { get; set; }
        public bool Columna02Visible { get; set; }
        public bool Columna03Visible { get; set; }
        public bool Columna04Visible { get; set; }
        public bool Columna05Visible { get; set; }
        public bool Columna06Visible { get; set; }

        // Titulos de columnas
        public string Columna01Titulo { get; set; }
        public string Columna02Titulo { get; set; }
        public string Columna03Titulo { get; set; }
        public string Columna04Titulo { get; set; }
        public string Columna05Titulo { get; set; }
        public string Columna06Titulo { get; set; }

        // Tamaños de columnas
        public int Columna01Tamanyo { get; set; }
        public int Columna02Tamanyo { get; set; }
        public int Columna03Tamanyo { get; set; }
        public int Columna04Tamanyo { get; set; }
        public int Columna05Tamanyo { get; set; }
        public int Columna06Tamanyo { get; set; }

	    public string ColumnButton { get; set; }

	    public string ColumnButtonTitulo { get; set; }

	    public bool ColumnButtonVisible { get; set; }

	    public int ColumnButtonTamanyo { get; set; }
	
        #region Metodos

	    /// <summary>
	    /// Añade una nueva linea al listado
	    /// Crea la lista si no estaba creada
	    /// </summary>
		public void Add(LineaResultadoCalculoDto nueva)
		{
			// Lineas has a public setter and may have been set to null, so the list is recreated
			// before adding.
			if (Lineas == null) Lineas = new List<LineaResultadoCalculoDto>();

			Lineas.Add(nueva);
		}

        /// <summary>
        /// Clona el objeto, unicamente copia los datos de configuracion de las columnas
        /// </summary>
        /// <returns></returns>
	    public ResultadoCalculoDto ClonarConfiguracion()
	    {
	        // Lines, FicheroResultante and all ColumnButton settings are not copied; the clone
	        // starts with an empty line list from the default constructor.
	        return new ResultadoCalculoDto
	            {
	                // Configuraciones de visibilidad tamaño y titulo de columnas
	                Columna01Tamanyo = Columna01Tamanyo,
	                Columna01Titulo = Columna01Titulo,
	                Columna01Visible = Columna01Visible,

	                Columna02Tamanyo = Columna02Tamanyo,
	                Columna02Titulo = Columna02Titulo,
	                Columna02Visible = Columna02Visible,

	                Columna03Tamanyo = Columna03Tamanyo,
	                Columna03Titulo = Columna03Titulo,
	                Columna03Visible = Columna03Visible,

	                Columna04Tamanyo = Columna04Tamanyo,
	                Columna04Titulo = Columna04Titulo,
	                Columna04Visible = Columna04Visible,

	                Columna05Tamanyo = Columna05Tamanyo,
	                Columna05Titulo = Columna05Titulo,
	                Columna05Visible = Columna05Visible,

	                Columna06Tamanyo = Columna06Tamanyo,
	                Columna06Titulo = Columna06Titulo,
	                Columna06Visible = Columna06Visible
	            };
	    }

	    /// <summary>
	    /// Indica si tiene lineas
	    /// </summary>
	    public bool HasLineas()
	    {
	        // False both when Lineas is null and when it is empty.
	        return Lineas != null && Lineas.Count > 0;
	    }

        /// <summary>
        /// Añade una nueva linea a la lista
        /// </summary>
        public void AnyadirLinea(LineaResultadoCalculoDto linea)
        {
            // Does the same as Add, including recreating the list when it is null.
            if (Lineas == null)
                Lineas = new List<LineaResultadoCalculoDto>();

            Lineas.Add(linea);
        }

        #endregion
    }
}
