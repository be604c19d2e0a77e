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

        public DataRepository DataRepository { get; set; }
        public TabuladorRepository TabuladorRepository { get; set; }
        public GasolineraBusiness GasolineraBusiness { get; set; }
        // El PDF se escribe en un archivo de nombre fijo: una impresión a la vez
        private static readonly object ImpresionEnCurso = new object();
        string ConnectionStringCentral = string.Empty;
        string ConnectionStringTG = string.Empty;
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

        public List<(string mensaje, bool response)> SetTabuladorDenominacion(DCPeticionTabuladorDenominaciones data)
        {
            List<(string mensaje, bool response)> Respuesta = new List<(string mensaje, bool response)>();
            ConnectionStringTG = DataRepository.ConexionTG();

            if (!data.Nuevo)
            {
                TabuladorRepository.setTabuladorRecolectaDenominacionesEliminar(ConnectionStringTG, data.Id, data.IdRecolecta);
            }

            foreach (var item in data.Denominaciones)
            {
                if (item.Cantidad > 0)
                {
                    Respuesta.Add(TabuladorRepository.SetTabuladorDenominacion(ConnectionStringTG, data.Id, item.Denominacion, item.Cantidad, data.TipoCambio, data.IdRecolecta));
                }
            }
            
            if(data.Nuevo)
                TabuladorRepository.SetTabuladorRecolectaCerrar(ConnectionStringTG, data.Id, data.IdRecolecta, data.CodigoValor);
            
            return Respuesta;
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorRecolecta(int id, int CodigoValor)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.SetTabuladorRecolecta(ConnectionStringTG, id, CodigoValor);
        }

        public Tabulador getTabulador(int Id)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            Tabulador oTabulador = new Tabulador();
            oTabulador = TabuladorRepository.getTabulador(ConnectionStringTG, Id);

            if (oTabulador != null)
            {
                oTabulador.TotalFajillas = oTabulador.Detalle.Where(d => d.Efectivo == 1 && d.CodigoValor == 6).ToList().Sum(d => d.Valor);
                oTabulador.TotalFajillasDLLS = oTabulador.Detalle.Where(d => d.Efectivo == 1 && d.CodigoValor == 5).ToList().Sum(d => d.Valor);
                oTabulador.TotalDenominaciones = oTabulador.Denominacion.ToList().Select(d => d.Total).Sum();
                oTabulador.TotalFajillasRecolectar = oTabulador.Detalle.Where(d => d.Efectivo == 1 && d.IdRecolecta == 0 && d.CodigoValor ==6).ToList().Sum(d => d.Valor);
                oTabulador.TotalFajillasRecolectarDLLS = oTabulador.Detalle.Where(d => d.Efectivo == 1 && d.IdRecolecta == 0 && d.CodigoValor == 5).ToList().Sum(d => d.Valor);

                Asignacion request = new Asignacion();
                request.Gasolinera = oTabulador.CodigoEstacion;
                request.Fecha = oTabulador.FechaTabular.ToString("yyyyMMdd");
                request.Turno = oTabulador.Turno;
                oTabulador.Asignaciones = GasolineraBusiness.GetAsignaciones(request);

            }

            return oTabulador;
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

        public RespuestaGenerica<string> ImprimirTabulador(int id)
        {
            RespuestaGenerica<string> oRespuesta = new RespuestaGenerica<string>();

            lock (ImpresionEnCurso)
            try
            {                 
                ConnectionStringTG = DataRepository.ConexionTG();
                String rutaReportes = WebConfigurationManager.AppSettings["RutaReportes"];
                Tabulador papeleta = TabuladorRepository.getTabulador(ConnectionStringTG, id);

                if (File.Exists(rutaReportes + "ImpresionTabulador.pdf"))
                {
                    File.Delete(rutaReportes + "ImpresionTabulador.pdf");
                }
               
                try
                {
                    if (papeleta != null)
                    {

                        Document doc = new Document();
                        doc.SetMargins(0, 0, 70, 0);
                        Font titleFont = new Font(Font.UNDEFINED, 10, Font.BOLD);
                        Font productosFont = new Font(Font.UNDEFINED, 6, Font.BOLD);

                        using FileStream archivo = new FileStream(rutaReportes + "ImpresionTabulador.pdf", FileMode.Create);
                        PdfWriter.GetInstance(doc, archivo);
                        doc.Open();

                        Paragraph parrafo3 = new Paragraph();
                        parrafo3.SpacingAfter = 15;
                        parrafo3.Font = titleFont;
                        doc.Add(parrafo3);

                        doc.Add(new Paragraph(String.Format("Total: {0}", papeleta.Total), titleFont));

                        Paragraph parrafo = new Paragraph();
                        parrafo.SpacingAfter = 5;
                        parrafo.Font = titleFont;
                        parrafo.Add(new Chunk(String.Format("{0}", papeleta.FechaTabular)));
                        doc.Add(parrafo);

                        doc.Add(new Paragraph(String.Format("                               {0}", papeleta.CodigoEstacion), titleFont));

                        Paragraph parrafo2 = new Paragraph();
                        parrafo2.SpacingBefore = 2;
                        parrafo2.SpacingAfter = 2;
                        parrafo2.Font = titleFont;
                        parrafo2.Add(new Chunk(String.Format("                {0}", papeleta.CodigoEstacion)));
                        doc.Add(parrafo2);

                        doc.Add(new Paragraph(String.Format("              {0}", "1(uno)"), titleFont));

                        Paragraph parrafo5 = new Paragraph();
                        parrafo5.SpacingBefore = 3;
                        parrafo5.Font = titleFont;
                        doc.Add(parrafo5);


                        Paragraph parrafo6 = new Paragraph();
                        parrafo6.Font = titleFont;
                        parrafo6.SpacingBefore = 2;
                        doc.Add(parrafo6);

                        Paragraph parrafo7 = new Paragraph();
                        parrafo7.SpacingBefore = 28;
                        parrafo7.Font = titleFont;
                        doc.Add(parrafo7);


                        doc.Close();
                        archivo.Close();

                    }
                    else
                    {
                        oRespuesta.exito = false;
                        oRespuesta.mensaje = "No se encontró la papeleta con el folio " + id.ToString();
                        return oRespuesta;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                

                byte[] ReadByte = File.ReadAllBytes(rutaReportes + "ImpresionTabulador.pdf");
                string base64String = Convert.ToBase64String(ReadByte, 0, ReadByte.Length);
                oRespuesta.exito = true;
                oRespuesta.respuesta.Add(base64String);
            }
            catch (Exception e)
            {
                oRespuesta.exito = false;
                oRespuesta.mensaje = "Ocurrió un error al imprimir el tabulador " + e.Message;
            }
            return oRespuesta;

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

        public RespuestaGenerica<TabuladorGral> SetTabuladorDetalleVal(int Id, int CodigoEstacion, string CodigoRut, string CodigoTar, int Isla, int Secuencial, int CodigoValor, string Usuario, string Moneda, int turno, double TipoCambio, string ValorInternoTarj, int Despacho, string Fecha, double Monto, int Producto, double Litros)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.InsertSolicitudValores(ConnectionStringTG, Id, CodigoEstacion, CodigoRut, CodigoTar, Isla, Secuencial, CodigoValor, Usuario, Moneda, turno, TipoCambio, ValorInternoTarj, Despacho, Fecha, Monto,Producto,Litros);
        }

        public RespuestaGenerica<TabuladorDetalleDTO> setActualizarIsla(string Id, string Secuencial, string Isla, string CodigoEstacion, string Fecha)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.ActualizarIsla(ConnectionStringTG, Id, Secuencial, Isla, CodigoEstacion, Fecha);
        }

        public List<VentasFormaPagoTotalizado> GetVentasFormaPag(string fechaInicial, string fechaFinal, int gasolinera, int turno, int isla)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.GetVentasFormaPagoTotalizado(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, turno, isla);
        }
        public List<DespachosDetalleClientes> GetVentasFormaPagCli(string fechaInicial, string fechaFinal, int gasolinera, int turno, int isla, int valorw)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.GetVentasFormaPagoClientes(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, turno, isla, valorw);
        }

        public List<DespachosDetalleClientes> GetVentasTotIsla(string fechaInicial, string fechaFinal, int gasolinera, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return TabuladorRepository.GetVentasTotalizadoIsla(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, turno);
        }
    }
}
