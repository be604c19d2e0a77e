/*
 * Thin business layer over TabuladorRepository for tabulators (tabuladores), their details,
 * denominations, collections (recolectas) and related sales queries. Nearly every method reads the
 * TG connection string from DataRepository into the ConnectionStringTG field, passes it with the
 * caller's arguments to a TabuladorRepository call, and returns that result unchanged. Three
 * methods add their own logic: SetTabuladorDenominacion deletes or closes a collection around
 * per-denomination inserts, getTabulador computes cash totals and attaches assignments from
 * GasolineraBusiness, and ImprimirTabulador writes a PDF with iTextSharp to a fixed file under the
 * configured report path and returns it as Base64.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Configuration;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Total.Data;
using Total.Models;
using Total.Models.Peticiones;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;

namespace Total.Business
{
    public class TabuladorBusiness
    {
        #region Propiedades y Constructor

        /// <summary>
        /// The collaborators are public and settable, so a caller can replace any of them after
        /// construction; every method below reads them at call time.
        /// </summary>
        public DataRepository DataRepository { get; set; }
        public TabuladorRepository TabuladorRepository { get; set; }
        public GasolineraBusiness GasolineraBusiness { get; set; }
        // El PDF se escribe en un archivo de nombre fijo: una impresión a la vez
        private static readonly object ImpresionEnCurso = new object();
        string ConnectionStringCentral = string.Empty;
        /// <summary>
        /// Reassigned at the start of every method before use, so the value left over from an
        /// earlier call is never relied on.
        /// </summary>
        string ConnectionStringTG = string.Empty;
        /// <summary>
        /// Builds its own repositories and its own GasolineraBusiness; nothing is passed in.
        /// </summary>
        public TabuladorBusiness()
        {
            DataRepository = new DataRepository();
            TabuladorRepository = new TabuladorRepository();
            this.GasolineraBusiness = new GasolineraBusiness();
        }

        #endregion

        public RespuestaGenerica<TabuladorResponse> SetTabulador(int CodigoEstacion, DateTime fecha, int turno, string usuario)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SetTabulador(ConnectionStringTG, CodigoEstacion, fecha, turno, usuario);
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalle(int id, int isla, int codigoValor, int cantidad, double monto, string moneda, double tipoCambio, double valor, int turno, int estacion, string usuario)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SetTabuladorDetalle(ConnectionStringTG, id, isla, codigoValor, cantidad, monto, moneda, tipoCambio, valor, turno, estacion,usuario);
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalleEliminar(int id, int secuencial, string usuarioCambio, int isla, int codigovalor, int despacho, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SetTabuladorDetalleEliminar(ConnectionStringTG, id, secuencial, usuarioCambio, isla, codigovalor, despacho, turno);
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalleEliminarDenominacion(int id, int denominacion)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SetTabuladorDetalleEliminarDenominacion(ConnectionStringTG, id, denominacion);
        }

        /// <summary>
        /// Saves the counted denominations of one collection and returns one (mensaje, response)
        /// tuple per inserted denomination. Results of the delete and close calls are not added to
        /// the list.
        /// </summary>
        public List<(string mensaje, bool response)> SetTabuladorDenominacion(DCPeticionTabuladorDenominaciones data)
        {
            List<(string mensaje, bool response)> Respuesta = new List<(string mensaje, bool response)>();
            ConnectionStringTG = DataRepository.ConexionTG();

            // For an existing collection, the repository delete for this Id and IdRecolecta runs
            // before any insert below.
            if (!data.Nuevo)
            {
                TabuladorRepository.setTabuladorRecolectaDenominacionesEliminar(ConnectionStringTG, data.Id, data.IdRecolecta);
            }

            foreach (var item in data.Denominaciones)
            {
                // Counts of zero or less are skipped and add no tuple. For example, counts 3, 0
                // and 2 give two inserts and a two-item list, and all-zero counts give an empty
                // list.
                if (item.Cantidad > 0)
                {
                    Respuesta.Add(TabuladorRepository.SetTabuladorDenominacion(ConnectionStringTG, data.Id, item.Denominacion, item.Cantidad, data.TipoCambio, data.IdRecolecta));
                }
            }
            
            // The close call is made only for a new collection, and only after every insert has
            // been attempted.
            if(data.Nuevo)
                TabuladorRepository.SetTabuladorRecolectaCerrar(ConnectionStringTG, data.Id, data.IdRecolecta, data.CodigoValor);
            
            return Respuesta;
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorRecolecta(int id, int CodigoValor)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SetTabuladorRecolecta(ConnectionStringTG, id, CodigoValor);
        }

        /// <summary>
        /// Returns null when the repository finds nothing; in that case no totals are computed and
        /// no assignments are loaded.
        /// </summary>
        public Tabulador getTabulador(int Id)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            Tabulador tabulador = TabuladorRepository.getTabulador(ConnectionStringTG, Id);

            if (tabulador != null)
            {
                // Detalle and Denominacion must not be null here, because LINQ throws on a null
                // source. Example: cash rows (Efectivo 1) worth 500 and 200 with CodigoValor 6,
                // plus 50 with CodigoValor 5, give TotalFajillas 700 and TotalFajillasDLLS 50.
                tabulador.TotalFajillas = tabulador.Detalle.Where(d => d.Efectivo == 1 && d.CodigoValor == 6).ToList().Sum(d => d.Valor);
                tabulador.TotalFajillasDLLS = tabulador.Detalle.Where(d => d.Efectivo == 1 && d.CodigoValor == 5).ToList().Sum(d => d.Valor);
                // Sums the Total of every denomination entry, so an empty list gives 0.
                tabulador.TotalDenominaciones = tabulador.Denominacion.ToList().Select(d => d.Total).Sum();
                // Same filters as above, limited to rows whose IdRecolecta is 0. In the example
                // above, if the 200 row had IdRecolecta 4, TotalFajillasRecolectar would be 500.
                tabulador.TotalFajillasRecolectar = tabulador.Detalle.Where(d => d.Efectivo == 1 && d.IdRecolecta == 0 && d.CodigoValor ==6).ToList().Sum(d => d.Valor);
                tabulador.TotalFajillasRecolectarDLLS = tabulador.Detalle.Where(d => d.Efectivo == 1 && d.IdRecolecta == 0 && d.CodigoValor == 5).ToList().Sum(d => d.Valor);

                // Assignments are looked up by station, shift and the tabulator date formatted as
                // yyyyMMdd: four year digits, then two-digit month and day.
                Asignacion request = new Asignacion();
                request.Gasolinera = tabulador.CodigoEstacion;
                request.Fecha = tabulador.FechaTabular.ToString("yyyyMMdd");
                request.Turno = tabulador.Turno;
                tabulador.Asignaciones = GasolineraBusiness.GetAsignaciones(request);

            }

            return tabulador;
        }

        public List<Tabulador> getTabuladores(int codigoEstacion, string fecha, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.getTabuladores(ConnectionStringTG, codigoEstacion, fecha, turno);
        }

        public List<TabuladorDenominacion> getDenominaciones()
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.getDenominaciones(ConnectionStringTG);
        }

        public List<TabuladorDenominacion> getDenominacionesRecolecta(int idTabulador, int idRecolecta)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.getDenominacionesRecolecta(ConnectionStringTG, idTabulador, idRecolecta);
        }

        public List<Valores> getValores()
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.getValores(ConnectionStringTG);
        }

        public RespuestaGenerica<TabuladorResponse> SetCerrarTabulador(int id)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SetCerrarTabulador(ConnectionStringTG, id);
        }

        public RespuestaGenerica<TabuladorResponse> SetAbrirTabulador(int id)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SetAbrirTabulador(ConnectionStringTG, id);
        }

        /// <summary>
        /// Builds a PDF for one tabulator and returns it Base64-encoded as the single entry in
        /// respuesta. An unknown id gives exito false with a message. Any exception gives exito
        /// false with the exception message appended.
        /// </summary>
        public RespuestaGenerica<string> ImprimirTabulador(int id)
        {
            RespuestaGenerica<string> respuesta = new RespuestaGenerica<string>();

            // The lock is static, so it serializes printing across all instances. It covers
            // writing the file and reading it back, so no other print can replace the file between
            // those two steps.
            lock (ImpresionEnCurso)
            try
            {                 
                ConnectionStringTG = DataRepository.ConexionTG();
                // The file name is appended directly to this setting with no separator added, so
                // the configured path must end with one.
                String rutaReportes = WebConfigurationManager.AppSettings["RutaReportes"];
                Tabulador tabulador = TabuladorRepository.getTabulador(ConnectionStringTG, id);

                // The previous output is removed before the lookup result is checked, so an
                // unknown id also leaves no old file behind.
                if (File.Exists(rutaReportes + "ImpresionTabulador.pdf"))
                {
                    File.Delete(rutaReportes + "ImpresionTabulador.pdf");
                }
               
                // This catch only rethrows, so any PDF failure reaches the outer catch and becomes
                // exito false.
                try
                {
                    if (tabulador != null)
                    {

                        // Uses iTextSharp's default page size. Margins are zero except for a
                        // 70-point top margin.
                        Document doc = new Document();
                        doc.SetMargins(0, 0, 70, 0);
                        Font titleFont = new Font(Font.UNDEFINED, 10, Font.BOLD);

                        using FileStream archivo = new FileStream(rutaReportes + "ImpresionTabulador.pdf", FileMode.Create);
                        // The writer must be bound to the document and stream before Open; content
                        // added before Open is not written.
                        PdfWriter.GetInstance(doc, archivo);
                        doc.Open();

                        // This paragraph has no text. It carries only a spacing value, like the
                        // other empty paragraphs below.
                        Paragraph espacioSuperior = new Paragraph();
                        espacioSuperior.SpacingAfter = 15;
                        espacioSuperior.Font = titleFont;
                        doc.Add(espacioSuperior);

                        // Total and FechaTabular use default ToString formatting, so their printed
                        // form follows the server's current culture.
                        doc.Add(new Paragraph(String.Format("Total: {0}", tabulador.Total), titleFont));

                        Paragraph parrafoFecha = new Paragraph();
                        parrafoFecha.SpacingAfter = 5;
                        parrafoFecha.Font = titleFont;
                        parrafoFecha.Add(new Chunk(String.Format("{0}", tabulador.FechaTabular)));
                        doc.Add(parrafoFecha);

                        // The leading spaces set the horizontal position. CodigoEstacion is
                        // printed twice, here and in the next paragraph, at different offsets.
                        doc.Add(new Paragraph(String.Format("                               {0}", tabulador.CodigoEstacion), titleFont));

                        Paragraph parrafoEstacion = new Paragraph();
                        parrafoEstacion.SpacingBefore = 2;
                        parrafoEstacion.SpacingAfter = 2;
                        parrafoEstacion.Font = titleFont;
                        parrafoEstacion.Add(new Chunk(String.Format("                {0}", tabulador.CodigoEstacion)));
                        doc.Add(parrafoEstacion);

                        // This is fixed text and does not depend on the tabulator's data.
                        doc.Add(new Paragraph(String.Format("              {0}", "1(uno)"), titleFont));

                        Paragraph espacioTrasCantidad = new Paragraph();
                        espacioTrasCantidad.SpacingBefore = 3;
                        espacioTrasCantidad.Font = titleFont;
                        doc.Add(espacioTrasCantidad);


                        Paragraph espacioAntesDelPie = new Paragraph();
                        espacioAntesDelPie.Font = titleFont;
                        espacioAntesDelPie.SpacingBefore = 2;
                        doc.Add(espacioAntesDelPie);

                        Paragraph espacioPie = new Paragraph();
                        espacioPie.SpacingBefore = 28;
                        espacioPie.Font = titleFont;
                        doc.Add(espacioPie);


                        // The document and stream are closed here so the file is complete before
                        // it is read back below.
                        doc.Close();
                        archivo.Close();

                    }
                    else
                    {
                        // An early return inside the lock; leaving the lock statement releases the
                        // lock.
                        respuesta.exito = false;
                        respuesta.mensaje = "No se encontró la papeleta con el folio " + id.ToString();
                        return respuesta;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                

                // Reads the file just written, still inside the lock.
                byte[] pdfBytes = File.ReadAllBytes(rutaReportes + "ImpresionTabulador.pdf");
                string base64String = Convert.ToBase64String(pdfBytes, 0, pdfBytes.Length);
                respuesta.exito = true;
                respuesta.respuesta.Add(base64String);
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error al imprimir el tabulador " + e.Message;
            }
            return respuesta;

        }

        public List<TabuladorDespachos> GetTabuladorDespachostj(string FechaIni, string FechaFin, int gasolinera, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.GetTabuladorDespachosTarj(ConnectionStringTG, FechaIni, FechaFin, gasolinera, turno);
        }



        public List<TabuladorButton> ListTabuladorButtonGral()
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.ListTabuladorButton(ConnectionStringTG);
        }

        public List<TabuladorButton> GetSelectValores(int ValorCodigo)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SelectValores(ConnectionStringTG, ValorCodigo);
        }

        public List<TabuladorEstaciones> GetSelectValoresEstacion(int EstacionId)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SelectValoresEstacion(ConnectionStringTG, EstacionId);
        }

        public List<TabuladorIsla> GetSelectValoresIsla(int EstacionId, int IslaId)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SelectValoresIsla(ConnectionStringTG, EstacionId, IslaId);
        }

        /// <summary>
        /// All arguments go to InsertSolicitudValores in the same order. Several parameters share
        /// types (int, string, double), so swapping two of them still compiles.
        /// </summary>
        public RespuestaGenerica<TabuladorGral> SetTabuladorDetalleVal(int Id, int CodigoEstacion, string CodigoRut, string CodigoTar, int Isla, int Secuencial, int CodigoValor, string Usuario, string Moneda, int turno, double TipoCambio, string ValorInternoTarj, int Despacho, string Fecha, double Monto, int Producto, double Litros)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.InsertSolicitudValores(ConnectionStringTG, Id, CodigoEstacion, CodigoRut, CodigoTar, Isla, Secuencial, CodigoValor, Usuario, Moneda, turno, TipoCambio, ValorInternoTarj, Despacho, Fecha, Monto,Producto,Litros);
        }

        /// <summary>
        /// Every parameter is a string and is passed unparsed; any conversion happens in the
        /// repository.
        /// </summary>
        public RespuestaGenerica<TabuladorDetalleDTO> setActualizarIsla(string Id, string Secuencial, string Isla, string CodigoEstacion, string Fecha)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.ActualizarIsla(ConnectionStringTG, Id, Secuencial, Isla, CodigoEstacion, Fecha);
        }

        /// <summary>
        /// Unlike VentasBusiness.GetVentasFormaPag, this version also filters by turno and isla and
        /// goes through TabuladorRepository.
        /// </summary>
        public List<VentasFormaPagoTotalizado> GetVentasFormaPag(string fechaInicial, string fechaFinal, int gasolinera, int turno, int isla)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.GetVentasFormaPagoTotalizado(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, turno, isla);
        }
        /// <summary>
        /// Adds a valor filter on top of the filters of the method above, and returns client-level
        /// rows.
        /// </summary>
        public List<DespachosDetalleClientes> GetVentasFormaPagCli(string fechaInicial, string fechaFinal, int gasolinera, int turno, int isla, int valor)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.GetVentasFormaPagoClientes(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, turno, isla, valor);
        }

        /// <summary>
        /// Totals by island for a date range, station and shift, returned as
        /// DespachosDetalleClientes rows.
        /// </summary>
        public List<DespachosDetalleClientes> GetVentasTotIsla(string fechaInicial, string fechaFinal, int gasolinera, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.GetVentasTotalizadoIsla(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, turno);
        }
    }
}
