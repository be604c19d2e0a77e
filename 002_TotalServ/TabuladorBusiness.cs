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
        string ConnectionSringCentral = string.Empty;
        string ConnectionSringTG = string.Empty;
        public TabuladorBusiness()
        {
            DataRepository = new DataRepository();
            TabuladorRepository = new TabuladorRepository();
            this.GasolineraBusiness = new GasolineraBusiness();
        }

        #endregion

        public RespuestaGenerica<TabuladorResponse> SetTabulador(int CodigoEstacion, DateTime fecha, int turno, string usuario)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SetTabulador(ConnectionSringTG, CodigoEstacion, fecha, turno, usuario);
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalle(int id, int isla, int codigoValor, int cantidad, double monto, string moneda, double tipoCambio, double valor, int turno, int estacion, string usuario)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SetTabuladorDetalle(ConnectionSringTG, id, isla, codigoValor, cantidad, monto, moneda, tipoCambio, valor, turno, estacion,usuario);
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalleEliminar(int id, int secuencial, string usuarioCambio, int isla, int codigovalor, int despacho, int turno)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SetTabuladorDetalleEliminar(ConnectionSringTG, id, secuencial, usuarioCambio, isla, codigovalor, despacho, turno);
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalleEliminarDenominacion(int id, int denominacion)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SetTabuladorDetalleEliminarDenominacion(ConnectionSringTG, id, denominacion);
        }

        public List<(string mensaje, bool response)> SetTabuladorDenominacion(DCPeticionTabuladorDenominaciones data)
        {
            List<(string mensaje, bool response)> Respuesta = new List<(string mensaje, bool response)>();
            ConnectionSringTG = DataRepository.ConexioTG();

            if (!data.Nuevo)
            {
                TabuladorRepository.setTabuladorRecolectaDenominacionesEliminar(ConnectionSringTG, data.Id, data.IdRecolecta);
            }

            foreach (var item in data.Denominaciones)
            {
                if (item.Cantidad > 0)
                {
                    Respuesta.Add(TabuladorRepository.SetTabuladorDenominacion(ConnectionSringTG, data.Id, item.Denominacion, item.Cantidad, data.TipoCambio, data.IdRecolecta));
                }
            }
            
            if(data.Nuevo)
                TabuladorRepository.SetTabuladorRecolectaCerrar(ConnectionSringTG, data.Id, data.IdRecolecta, data.CodigoValor);
            
            return Respuesta;
        }

        public RespuestaGenerica<TabuladorResponse> SetTabuladorRecolecta(int id, int CodigoValor)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SetTabuladorRecolecta(ConnectionSringTG, id, CodigoValor);
        }

        public Tabulador getTabulador(int Id)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            Tabulador oTabulador = new Tabulador();
            oTabulador = TabuladorRepository.getTabulador(ConnectionSringTG, Id);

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
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.getTabuladores(ConnectionSringTG, codigoEstacion, fecha, turno);
        }

        public List<TabuladorDenominacion> getDenominaciones()
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.getDenominaciones(ConnectionSringTG);
        }

        public List<TabuladorDenominacion> getDenominacionesRecolecta(int idTabulador, int idRecolecta)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.getDenominacionesRecolecta(ConnectionSringTG, idTabulador, idRecolecta);
        }

        public List<Valores> getValores()
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.getValores(ConnectionSringTG);
        }

        public RespuestaGenerica<TabuladorResponse> SetCerrarTabulador(int id)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SetCerrarTabulador(ConnectionSringTG, id);
        }

        public RespuestaGenerica<TabuladorResponse> SetAbrirTabulador(int id)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SetAbrirTabulador(ConnectionSringTG, id);
        }

        public RespuestaGenerica<string> ImprimirPapeleta(int id)
        {
            RespuestaGenerica<string> oRespuesta = new RespuestaGenerica<string>();

            lock (ImpresionEnCurso)
            try
            {                 
                ConnectionSringTG = DataRepository.ConexioTG();
                String rutaReportes = WebConfigurationManager.AppSettings["RutaReportes"];
                Tabulador papeleta = TabuladorRepository.getTabulador(ConnectionSringTG, id);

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
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.GetTabuladorDespachosTarj(ConnectionSringTG, FechaIni, FechaFin, gasolinera, turno);
        }



        public List<TabuladorButton> ListTabuladorButtonGral()
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.ListTabuladorButton(ConnectionSringTG);
        }

        public List<TabuladorButton> GetSelectValores(int ValorCodigo)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SelectValores(ConnectionSringTG, ValorCodigo);
        }

        public List<TabuladorEstaciones> GetSelectValoresEstacion(int EstacionId)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SelectValoresEstacion(ConnectionSringTG, EstacionId);
        }

        public List<TabuladorIsla> GetSelectValoresIsla(int EstacionId, int IslaId)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.SelectValoresIsla(ConnectionSringTG, EstacionId, IslaId);
        }

        public RespuestaGenerica<TabuladorGral> SetTabuladorDetalleVal(int Id, int CodigoEstacion, string CodigoRut, string CodigoTar, int Isla, int Secuencial, int CodigoValor, string Usuario, string Moneda, int turno, double TipoCambio, string ValorInternoTarj, int Despacho, string Fecha, double Monto, int Producto, double Litros)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.InsertSolicitudValores(ConnectionSringTG, Id, CodigoEstacion, CodigoRut, CodigoTar, Isla, Secuencial, CodigoValor, Usuario, Moneda, turno, TipoCambio, ValorInternoTarj, Despacho, Fecha, Monto,Producto,Litros);
        }

        public RespuestaGenerica<TabuladorDetalleDTO> setActualizarIsla(string Id, string Secuencial, string Isla, string CodigoEstacion, string Fecha)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.ActualizarIsla(ConnectionSringTG, Id, Secuencial, Isla, CodigoEstacion, Fecha);
        }

        public List<VentasFormaPagoTotalizado> GetVentasFormaPag(string fechaInicial, string fechaFinal, int gasolinera, int turno, int isla)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.GetVentasFormaPagoTotalizado(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, turno, isla);
        }
        public List<DespachosDetalleClientes> GetVentasFormaPagCli(string fechaInicial, string fechaFinal, int gasolinera, int turno, int isla, int valorw)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.GetVentasFormaPagoClientes(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, turno, isla, valorw);
        }

        public List<DespachosDetalleClientes> GetVentasTotIsla(string fechaInicial, string fechaFinal, int gasolinera, int turno)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return TabuladorRepository.GetVentasTotalizadoIsla(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, turno);
        }
    }
}
