/*
 * Business layer for deposit slips. Each public method reads the connection string from
 * DataRepository.ConexionTG, stores it in ConnectionStringTG and then passes the call to
 * PapeletaRepository. The two print methods load one record by folio and write it with iTextSharp
 * into a fixed-name PDF under the RutaReportes app setting. They then read that file back and
 * return it as one Base64 string inside RespuestaGenerica. Failures are logged through
 * SeguridadRepository.GuardarBitacoraErrores and reported as exito false with a message; they are
 * not thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Configuration;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Total.Data;
using Total.Models;
using Total.Models.Common;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;
using Total.Models.Views;

namespace Total.Business
{
    public class PapeletaBusiness
    {
        private string ConnectionStringCentral;
        /// <summary>
        /// Reassigned at the start of every public method. The print methods also pass it to the
        /// error log. If ConexionTG itself throws, the log call receives the value an earlier call
        /// left, which is null on a new instance.
        /// </summary>
        private string ConnectionStringTG;
        // Los PDF se escriben en archivos de nombre fijo: una impresión a la vez
        private static readonly object ImpresionEnCurso = new object();

        public DataRepository DataRepository { get; set; }
        public PapeletaRepository PapeletaRepository { get; set; }
        public SeguridadRepository SeguridadRepository { get; set; }

        /// <summary>
        /// The repository properties are settable, so a caller may replace them after construction.
        /// </summary>
        public PapeletaBusiness()
        {
            DataRepository = new DataRepository();
            PapeletaRepository = new PapeletaRepository();
            SeguridadRepository = new SeguridadRepository();
        }

        /// <summary>
        /// fecha is forwarded as text; no parsing or validation happens here.
        /// </summary>
        public List<Papeleta> GetRegistrosPapeletas(string fecha, int turno, int gasolinera)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return PapeletaRepository.GetRegistrosPapeletas(ConnectionStringTG, fecha, turno, gasolinera);
        }

        /// <summary>
        /// The repository call takes encargado before selladora, the reverse of this method's
        /// parameter order, so keep the mapping aligned when editing either signature.
        /// </summary>
        public RespuestaGenerica<PapeletaResponse> SetPapeleta(int codigoEstacion, int IdTipoImporte, string NumeroRemision, int turno, decimal tipoCambio, string selladora, int fajillas,
                                                      string encargado, string fechaRegistro, string fechaValores, int IdUsuario, string Descripcion)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return PapeletaRepository.SetPapeleta(ConnectionStringTG, codigoEstacion, IdTipoImporte, NumeroRemision, turno, tipoCambio,
                                                   encargado, selladora, fajillas, fechaRegistro, fechaValores, IdUsuario, Descripcion);
        }

        /// <summary>
        /// A null FolioPapeleta or turno is forwarded as null to the repository.
        /// </summary>
        public List<PapeletasView> GetPapeletasReimpresion(int codigoEstacion, int? FolioPapeleta, int? turno, DateTime fechaInicio, DateTime fechaFin)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return PapeletaRepository.GetPapeletasReimpresion(ConnectionStringTG, codigoEstacion, FolioPapeleta, turno, fechaInicio, fechaFin);
        }

        public List<TipoImporte> GetTiposImporte()
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return PapeletaRepository.GetTiposImporte(ConnectionStringTG);
        }

        public RespuestaGenerica<RespuestaProcedimiento> SetPapeletaRemision(int folioPapeleta, string numeroRemision, string notas)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return PapeletaRepository.SetPapeletaRemision(ConnectionStringTG, folioPapeleta, numeroRemision, notas);
        }

        //Genera PDFs de las papeletas
        public RespuestaGenerica<string> ImprimirPapeleta(int FolioPapeleta)
        {
            #region  ImprimirPapeletaMN

            // exito starts unset, and each exit path below assigns it: true on success, false when
            // the record is not found or either catch runs.
            var respuesta = new RespuestaGenerica<string>();
            // The lock also covers the final ReadAllBytes, so a concurrent request cannot
            // overwrite the shared file between writing it and reading it. A return inside the try
            // releases the lock.
            lock (ImpresionEnCurso)
            try
            {
                #region Variables
                this.ConnectionStringTG = DataRepository.ConexionTG();
                // The setting is concatenated directly with the file name, so it must end with a
                // path separator. With C:\Reportes\ the file is
                // C:\Reportes\ImpresionPapeletaMonedaNacional.pdf. If the setting is missing, ruta
                // is null and the bare file name is used relative to the working directory.
                var ruta = WebConfigurationManager.AppSettings["RutaReportes"];
                #endregion

                // This call sits outside the inner try, so a repository exception reaches the
                // outer catch and is logged under "Impresión de Papeleta".
                var papeleta = this.PapeletaRepository.GetPapeleta(ConnectionStringTG, FolioPapeleta);

                // FileMode.Create below would truncate an existing file anyway. A failure here,
                // such as the file being in use, goes to the outer catch.
                if (File.Exists(ruta + "ImpresionPapeletaMonedaNacional.pdf"))
                {
                    File.Delete(ruta + "ImpresionPapeletaMonedaNacional.pdf");
                }
                try
                {
                    if (papeleta != null)
                    {
                        // SetMargins takes left, right, top, bottom, so only a 70-point top margin
                        // offsets the content on the default page size.
                        Document doc = new Document();
                        //Codigo para establecer margenes
                        doc.SetMargins(0, 0, 70, 0);
                        // Font.UNDEFINED leaves the family to iTextSharp's default. Lines given
                        // this font print bold at 10 pt, while the two dash lines omit it and use
                        // the default font.
                        Font fuenteNegrita10 = new Font(Font.UNDEFINED, 10, Font.BOLD);

                        //variable que sea igual a la ruta. no tiene que ser existente
                        using FileStream archivo = new FileStream(ruta + "ImpresionPapeletaMonedaNacional.pdf", FileMode.Create);
                        // The writer must be bound before doc.Open, and Add calls made before Open
                        // fail.
                        PdfWriter.GetInstance(doc, archivo);
                        doc.Open();


                        // Horizontal placement depends on runs of spaces and vertical placement on
                        // Spacing values, so changing a literal's padding, the font or a spacing
                        // value moves where the text lands.
                        Paragraph parrafo = new Paragraph();
                        parrafo.SpacingAfter = 19;
                        parrafo.Font = fuenteNegrita10;
                        //Codigo en realizar por cada parrafo para imprimir
                        parrafo.Add(new Chunk($"No. Cta: {papeleta.NumeroCuenta}" +
                            $"                                                                                                  {papeleta.FolioPapeleta.ToString()}"));
                        doc.Add(parrafo);

                        Paragraph datosPapeleta = new Paragraph();
                        datosPapeleta.SpacingAfter = 5;
                        datosPapeleta.Font = fuenteNegrita10;
                        datosPapeleta.Add(new Chunk($"{papeleta.FechaValores}"));
                        doc.Add(datosPapeleta);

                        doc.Add(new Paragraph($"Turno: {papeleta.Turno}             TC:{papeleta.TipoCambio}" +
                                              $"                                                                         X", fuenteNegrita10));

                        doc.Add(new Paragraph($"                               {papeleta.NombreEstacion}", fuenteNegrita10));

                        Paragraph direccion = new Paragraph();
                        direccion.SpacingBefore = 2;
                        direccion.SpacingAfter = 2;
                        direccion.Font = fuenteNegrita10;
                        direccion.Add(new Chunk($"                {papeleta.DireccionEstacion}"));
                        doc.Add(direccion);

                        doc.Add(new Paragraph($"              {"1(uno)"}", fuenteNegrita10));

                        // ImporteMN.Value throws when the amount is null, and the inner catch then
                        // logs the error and returns a failure. The "c" format uses the current
                        // culture's currency symbol and decimals.
                        Paragraph datos = new Paragraph();
                        datos.SpacingBefore = 3;
                        datos.Font = fuenteNegrita10;
                        datos.Add(new Chunk(
                            $"                            {papeleta.ImporteMN.Value.ToString("c")}"));

                        doc.Add(datos);

                        // The amount in words is lower-cased and cut to at most 70 characters. An
                        // 85-character text prints its first 70; a 40-character text prints whole.
                        // A null ImporteMNLetra throws here and is handled by the inner catch.
                        doc.Add(new Paragraph(
                            $"                               {papeleta.ImporteMNLetra.ToLower().Substring(0, papeleta.ImporteMNLetra.Length > 70 ? 70 : papeleta.ImporteMNLetra.Length)}",
                            fuenteNegrita10));

                        doc.Add(new Paragraph(
                            $"------------------                                    "));

                        doc.Add(new Paragraph(
                             $"------------------                                    "));

                        // Repeats the formatted amount and the same capped words together on one
                        // line.
                        doc.Add(new Paragraph(
                            $"                            {papeleta.ImporteMN.Value.ToString("c")}                {papeleta.ImporteMNLetra.ToLower().Substring(0, papeleta.ImporteMNLetra.Length > 70 ? 70 : papeleta.ImporteMNLetra.Length)}",
                            fuenteNegrita10));

                        doc.Add(new Paragraph(
                            $"                              {papeleta.NombreBanco}",
                            fuenteNegrita10));

                        doc.Add(new Paragraph($"               {papeleta.DireccionBanco}",
                            fuenteNegrita10));

                        doc.Add(new Paragraph(
                            $"                                   {"NA"}                                               {papeleta.Selladora}", fuenteNegrita10));

                        // A SpacingBefore of 28 pushes the closing line well below the bank block.
                        Paragraph fajillas = new Paragraph();
                        fajillas.SpacingBefore = 28;
                        fajillas.Font = fuenteNegrita10;
                        fajillas.Add(new Chunk(
                             $@"                {papeleta.Encargado}                                                                         {papeleta.Fajillas.ToString()}"));
                        doc.Add(fajillas);

                        //codigo para cerrar
                        doc.Close();
                        // doc.Close on the line above has already finished the PDF, and the using
                        // declaration disposes the stream at the end of this block anyway. The
                        // file is read only after this point, because an unclosed document leaves
                        // it incomplete.
                        archivo.Close();
                    }
                    else
                    {
                        // A missing record is logged with empty detail and stack fields and
                        // returns before any file is read.
                        respuesta.exito = false;
                        respuesta.mensaje = $"No se encontró la papeleta con el folio {FolioPapeleta.ToString()}";
                        this.SeguridadRepository.GuardarBitacoraErrores(ConnectionStringTG, "Impresión Papeleta", $"No se encontró la papeleta con el folio {FolioPapeleta.ToString()}", "", "");
                        return respuesta;
                    }
                }
                catch (Exception ex)
                {
                    // Errors while building the PDF, including null amounts or texts, are logged
                    // under a different title from the outer catch.
                    this.SeguridadRepository.GuardarBitacoraErrores(ConnectionStringTG, "Generacion de PDF de Papeleta", "Ocurrió un error al imprimir la papeleta", ex.Message, ex.StackTrace);
                    respuesta.exito = false;
                    respuesta.mensaje = $"Ocurrió un error al imprimir la papeleta {ex.Message}";
                    return respuesta;
                }

                // Reached only when the inner block wrote the PDF without error. The whole file is
                // loaded and Base64-encoded, which is about 4/3 of its size: a 30,000-byte PDF
                // becomes a 40,000-character string.
                byte[] pdfBytes = File.ReadAllBytes(ruta + "ImpresionPapeletaMonedaNacional.pdf");
                var papeletaPdfBase64 = Convert.ToBase64String(pdfBytes, 0, pdfBytes.Length);
                respuesta.exito = true;
                // The response carries a single element, the encoded PDF.
                respuesta.respuesta.Add(papeletaPdfBase64);
            }
            catch (Exception ex)
            {
                // Catches configuration, repository, delete and read failures that occur outside
                // the inner try.
                respuesta.exito = false;
                respuesta.mensaje = $"Ocurrió un error al imprimir la papeleta {ex.Message}";
                this.SeguridadRepository.GuardarBitacoraErrores(ConnectionStringTG, "Impresión de Papeleta", "Ocurrió un error al imprimir la papeleta", ex.Message, ex.StackTrace);
            }

            #endregion    

            return respuesta;
        }



        //Genera PDFs de las papeletas
        public RespuestaGenerica<string> ImprimirPapeletaDolares(int FolioPapeleta)
        {


            #region  ImprimirPapeletaDolares

            var respuesta = new RespuestaGenerica<string>();
            // Shares ImpresionEnCurso with ImprimirPapeleta, so a peso print and a dollar print
            // never overlap, even though they write different files.
            lock (ImpresionEnCurso)
            try
            {
                #region Variables

                this.ConnectionStringTG = DataRepository.ConexionTG();
                var ruta = WebConfigurationManager.AppSettings["RutaReportes"];
                #endregion

                var papeleta = this.PapeletaRepository.GetPapeleta(ConnectionStringTG, FolioPapeleta);

                // Uses its own fixed file name, so it never touches the peso print's file.
                if (File.Exists(ruta + "ImpresionPapeletaDolares.pdf"))
                {
                    File.Delete(ruta + "ImpresionPapeletaDolares.pdf");
                }
                try
                {
                    if (papeleta != null)
                    {
                        Document doc = new Document();
                        //Codigo para establecer margenes
                        doc.SetMargins(0, 0, 70, 0);
                        Font fuenteNegrita10 = new Font(Font.UNDEFINED, 10, Font.BOLD);

                        //variable que sea igual a la ruta. no tiene que ser existente
                        using FileStream archivo = new FileStream(ruta + "ImpresionPapeletaDolares.pdf", FileMode.Create);
                        PdfWriter.GetInstance(doc, archivo);
                        doc.Open();


                        Paragraph parrafo = new Paragraph();
                        parrafo.SpacingAfter = 19;
                        parrafo.Font = fuenteNegrita10;
                        //Codigo en realizar por cada parrafo para imprimir
                        parrafo.Add(new Chunk($"No. Cta: {papeleta.NumeroCuenta}" +
                            $"                                                                                                  {papeleta.FolioPapeleta.ToString()}"));
                        doc.Add(parrafo);

                        Paragraph datosPapeleta = new Paragraph();
                        datosPapeleta.SpacingAfter = 5;
                        datosPapeleta.Font = fuenteNegrita10;
                        datosPapeleta.Add(new Chunk($"{papeleta.FechaValores}"));
                        doc.Add(datosPapeleta);

                        doc.Add(new Paragraph($"Turno: {papeleta.Turno}             TC:{papeleta.TipoCambio}" +
                                              $"                                                                         X", fuenteNegrita10));

                        doc.Add(new Paragraph($"                               {papeleta.NombreEstacion}", fuenteNegrita10));

                        Paragraph direccion = new Paragraph();
                        direccion.SpacingBefore = 2;
                        direccion.SpacingAfter = 2;
                        direccion.Font = fuenteNegrita10;
                        direccion.Add(new Chunk($"                {papeleta.DireccionEstacion}"));
                        doc.Add(direccion);

                        doc.Add(new Paragraph($"              {"1(uno)"}", fuenteNegrita10));

                        Paragraph datos = new Paragraph();
                        datos.SpacingBefore = 3;
                        datos.Font = fuenteNegrita10;
                        doc.Add(new Paragraph(
                           $"------------------                                    "));
                        doc.Add(datos);

                        doc.Add(new Paragraph(
                           $"------------------                                    "));

                        // The dollar amount carries a USD suffix, and its words are capped at 50
                        // characters instead of 70. For example, 150.5 in a culture using $ prints
                        // $150.50USD. A null ImporteUSD or ImporteUSDLetra throws and reaches the
                        // inner catch.
                        doc.Add(new Paragraph(
                            $@"                     {papeleta.ImporteUSD.Value.ToString("c")}USD                                                     {papeleta.ImporteUSDLetra.ToLower().Substring(0, papeleta.ImporteUSDLetra.Length > 50 ? 50 : papeleta.ImporteUSDLetra.Length)}",
                            fuenteNegrita10));

                        // The converted peso amount and its capped words print twice: here after a
                        // dash run, and again two statements below without it.
                        doc.Add(new Paragraph(
                            $@"------------------   {papeleta.ImporteUSDaMN.Value.ToString("c")}USD/MN                                  {papeleta.ImporteUSDaMNLetra.ToLower().Substring(0, papeleta.ImporteUSDaMNLetra.Length > 50 ? 50 : papeleta.ImporteUSDaMNLetra.Length)}",
                            fuenteNegrita10));


                        datos.SpacingBefore = 3;
                        datos.Font = fuenteNegrita10;
                        doc.Add(new Paragraph(
                            $"                     {papeleta.ImporteUSDaMN.Value.ToString("c")}USD/MN                                  {papeleta.ImporteUSDaMNLetra.ToLower().Substring(0, papeleta.ImporteUSDaMNLetra.Length > 50 ? 50 : papeleta.ImporteUSDaMNLetra.Length)}",
                            fuenteNegrita10));

                        doc.Add(new Paragraph(
                            $"                              {papeleta.NombreBanco}",
                            fuenteNegrita10));

                        doc.Add(new Paragraph($"               {papeleta.DireccionBanco}",
                            fuenteNegrita10));

                        doc.Add(new Paragraph(
                            $"                                   {"NA"}                                               {papeleta.Selladora}", fuenteNegrita10));

                        Paragraph fajillas = new Paragraph();
                        fajillas.SpacingBefore = 28;
                        fajillas.Font = fuenteNegrita10;
                        fajillas.Add(new Chunk(
                             $@"                {papeleta.Encargado}                                                                         {papeleta.Fajillas.ToString()}"));
                        doc.Add(fajillas);

                        //codigo para cerrar
                        doc.Close();
                        archivo.Close();
                    }
                    else
                    {
                        respuesta.exito = false;
                        respuesta.mensaje = $"No se encontró la papeleta con el folio {FolioPapeleta.ToString()}";
                        this.SeguridadRepository.GuardarBitacoraErrores(ConnectionStringTG, "Impresión Papeleta", $"No se encontró la papeleta con el folio {FolioPapeleta.ToString()}", "", "");
                        return respuesta;
                    }
                }
                catch (Exception ex)
                {
                    this.SeguridadRepository.GuardarBitacoraErrores(ConnectionStringTG, "Generacion de PDF de Papeleta", "Ocurrió un error al imprimir la papeleta", ex.Message, ex.StackTrace);
                    respuesta.exito = false;
                    respuesta.mensaje = $"Ocurrió un error al imprimir la papeleta {ex.Message}";
                    return respuesta;
                }

                // Same encode-and-return path as the peso print, reading
                // ImpresionPapeletaDolares.pdf.
                byte[] pdfBytes = File.ReadAllBytes(ruta + "ImpresionPapeletaDolares.pdf");
                var papeletaPdfBase64 = Convert.ToBase64String(pdfBytes, 0, pdfBytes.Length);
                respuesta.exito = true;
                respuesta.respuesta.Add(papeletaPdfBase64);
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = $"Ocurrió un error al imprimir la papeleta {ex.Message}";
                this.SeguridadRepository.GuardarBitacoraErrores(ConnectionStringTG, "Impresión de Papeleta", "Ocurrió un error al imprimir la papeleta", ex.Message, ex.StackTrace);
            }
            #endregion

            return respuesta;
        }

    }

}
