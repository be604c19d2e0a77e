/*
 * Reads fuel dispatches joined to their latest price and product to build invoice-line figures,
 * splitting each sale amount into IEPS, IVA and a subtotal in SQL. ObtenerDespachos returns the
 * five newest dispatches of a pump, ObtenerDespacho returns one dispatch by transaction number
 * with its payment method, and getJarreos calls a stored procedure over a date range. Each method
 * uses its own short-lived connection.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Total.Models;

namespace Total.Data
{
    public class DespachoRepository
    {
        public List<Despacho> ObtenerDespachos(string connectionString, int gasolinera, int bomba)
        {
            List<Despacho> despachos = new List<Despacho>();

            // IVA per unit inside the price is (pre - preiie) / (1 + iva/100) * iva/100, scaled by
            // mto/pre; IEPS is can * preiie; Subtotal is what remains of mto. Example: pre 23.2,
            // preiie 5.2, iva 16.0, mto 232, can 10 give unit IVA 2.4828, IVA 24.828, IEPS 52,
            // Subtotal 155.172 and ValorUnitario 15.5172, and ImporteIVA computed as Subtotal *
            // 0.16 gives 24.8275. Only the price row with the latest fch for the product and
            // station joins, and amounts of 1 or less are dropped.
            string query = @"
            SELECT TOP 5 d.nrotrn 'Transaccion'
	            , d.codgas 'Gasolinera' 
	            , RIGHT('000' + CAST(d.codgas AS VARCHAR), 3) + CAST(d.nrotrn AS VARCHAR) 'DespachoCG' 
	            , d.fchtrn 'FechaCG' 
	            , d.hratrn'HoraCG' 
	            , CAST(CONVERT(VARCHAR(100), CAST(d.fchtrn as DATETIME) -1, 23) AS VARCHAR(10)) + ' ' + SUBSTRING(CONVERT(CHAR(5), d.hratrn + 10000), 2, 2) + ':' + SUBSTRING(CONVERT(CHAR(5), d.hratrn + 10000), 4, 2) + ':00'  'Fecha'
	            , d.nrobom 'Bomba'
	            , d.codprd 'Producto' 
	            , P.codsat 'ClaveProdServ' 
	            , p.uni 'ClaveUnidad' 
	            , d.can 'Cantidad' 
	            , p.den 'Descripcion' 
	            , (d.mto - (((d.mto / pr.pre * (((pr.pre - pr.preiie) / (pr.iva / 100 + 1)) * (pr.iva / 100))))) - (d.can * pr.preiie)) / d.can   'ValorUnitario' 
                , d.pre 'Precio'	           
                , '002' 'ClaveIVA' 
	            , 'Tasa' 'TipoFactorIva' 
	            , (pr.iva / 100) 'TasaIVA' 
	            , (d.mto - (d.can * pr.preiie) - ((d.mto / pr.pre * (((pr.pre - pr.preiie) / (pr.iva / 100 + 1)) * (pr.iva / 100))))) * (pr.iva / 100) 'ImporteIVA' 
	            , d.can 'BaseIEPS' 
	            , '003' 'ClaveIEPS' 
	            , 'Cuota' 'TipoFactorIEPS' 
	            , pr.preiie 'CuotaIEPS' 
	            , (d.can * pr.preiie) 'ImporteIEPS' 
	            , d.mto - (d.can * pr.preiie) - ((d.mto / pr.pre * (((pr.pre - pr.preiie) / (pr.iva / 100 + 1)) * (pr.iva / 100)))) 'Subtotal'      
	            , d.mto 'Total'
                , d.codcli 'CodigoCliente'
                , d.tar 'Tarjeta'
                , d.nrotur 'Turno'
                , dbo.CantidadConLetra(d.mto) 'ImporteEnLetras'
            FROM Despachos d(NOLOCK)
                INNER JOIN Precios pr(NOLOCK) ON d.codprd = pr.codprd and d.codgas = pr.codgas  
	            INNER JOIN Productos p(NOLOCK) ON d.codprd =p.cod
            WHERE d.codgas = @gasolinera AND d.nrobom = @bomba
                AND pr.fch = (SELECT MAX(pc.fch) FROM Precios pc WHERE pc.codprd = d.codprd AND pc.codgas = d.codgas)
                AND d.mto > 1
            ORDER BY nrotrn DESC";

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // Besides the tax figures, each row carries the customer code, card, shift, and
                // the amount in words produced by the database function dbo.CantidadConLetra.
                despachos = connection.Query<Despacho>(query, new { gasolinera, bomba }).ToList();
            }

            return despachos;
        }

        /// <summary>
        /// Uses the same tax columns, price rule and amount filter as ObtenerDespachos, but filters
        /// on the transaction number and adds the payment method and tiptrn. The result is null
        /// when the dispatch is missing, its amount is 1 or less, or no price row matches.
        /// </summary>
        public Despacho ObtenerDespacho(string connectionString, int gasolinera, int transaccion)
        {
            Despacho despacho = new Despacho();

            // DespachoCG pads the station code to three digits before the transaction number, so
            // station 7 and transaction 12345 give 00712345. Fecha moves fchtrn back one day,
            // formats it as yyyy-mm-dd, and reads hratrn as hhmm by adding 10000, so 930 becomes
            // 10930 and then 09:30:00. For payment, a null datref gives key 01 and Efectivo;
            // otherwise "@P:" is stripped from datref, so @P:04 gives 04 and Tarjeta de Crédito,
            // and any unlisted value is labelled Credito.
            string query = @"
            SELECT TOP 5 d.nrotrn 'Transaccion'
	            , d.codgas 'Gasolinera' 
	            , RIGHT('000' + CAST(d.codgas AS VARCHAR), 3) + CAST(d.nrotrn AS VARCHAR) 'DespachoCG' 
	            , d.fchtrn 'FechaCG' 
	            , d.hratrn'HoraCG' 
	            , CAST(CONVERT(VARCHAR, CAST(d.fchtrn as DATETIME) -1, 23) AS VARCHAR(10)) + ' ' + SUBSTRING(CONVERT(CHAR(5), d.hratrn + 10000), 2, 2) + ':' + SUBSTRING(CONVERT(CHAR(5), d.hratrn + 10000), 4, 2) + ':00'  'Fecha'
	            , d.nrobom 'Bomba'
	            , d.codprd 'Producto' 
	            , P.codsat 'ClaveProdServ' 
	            , p.uni 'ClaveUnidad' 
	            , d.can 'Cantidad' 
	            , p.den 'Descripcion' 
	            , (d.mto - (((d.mto / pr.pre * (((pr.pre - pr.preiie) / (pr.iva / 100 + 1)) * (pr.iva / 100))))) - (d.can * pr.preiie)) / d.can   'ValorUnitario' 
                , d.pre 'Precio'	           
                , '002' 'ClaveIVA' 
	            , 'Tasa' 'TipoFactorIva' 
	            , (pr.iva / 100) 'TasaIVA' 
	            , (d.mto - (d.can * pr.preiie) - ((d.mto / pr.pre * (((pr.pre - pr.preiie) / (pr.iva / 100 + 1)) * (pr.iva / 100))))) * (pr.iva / 100) 'ImporteIVA' 
	            , d.can 'BaseIEPS' 
	            , '003' 'ClaveIEPS' 
	            , 'Cuota' 'TipoFactorIEPS' 
	            , pr.preiie 'CuotaIEPS' 
	            , (d.can * pr.preiie) 'ImporteIEPS' 
	            , d.mto - (d.can * pr.preiie) - ((d.mto / pr.pre * (((pr.pre - pr.preiie) / (pr.iva / 100 + 1)) * (pr.iva / 100)))) 'Subtotal'      
	            , d.mto 'Total'    
                , CASE	WHEN d.datref IS NULL THEN '01' ELSE REPLACE(d.datref, '@P:', '') END 'ClaveFormaPago'
	            , CASE	WHEN d.datref IS NULL THEN 'Efectivo'
			            WHEN d.datref = '@P:01' THEN 'Efectivo'			
			            WHEN d.datref = '@P:04' THEN 'Tarjeta de Crédito'
			            WHEN d.datref = '@P:28' THEN 'Tarjeta de Débito'
			            ELSE 'Credito'	END 'FormaPago'
	            , d.tiptrn 'Tipo'
            FROM Despachos d(NOLOCK)
                INNER JOIN Precios pr(NOLOCK) ON d.codprd = pr.codprd and d.codgas = pr.codgas  
	            INNER JOIN Productos p(NOLOCK) ON d.codprd =p.cod
            WHERE d.codgas = @gasolinera AND d.nrotrn = @transaccion
                AND pr.fch = (SELECT MAX(pc.fch) FROM Precios pc WHERE pc.codprd = d.codprd AND pc.codgas = d.codgas)
                AND d.mto > 1
            ORDER BY nrotrn DESC";

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // FirstOrDefault keeps the first row, or returns null when the query finds
                // nothing.
                despacho = connection.Query<Despacho>(query, new { gasolinera, transaccion }).FirstOrDefault();
            }

            return despacho;
        }

        /// <summary>
        /// Sends the station code as Int32 and both dates as strings to sp_consulta_jarreos. The
        /// result is an empty list when the procedure returns no rows.
        /// </summary>
        public List<Jarreo> getJarreos(string connectionString, int codigoEstacion, string fecha, string fechaFin)
        {
            List<Jarreo> Jarreos = new List<Jarreo>();
            var parameters = new DynamicParameters();
            parameters.Add("@codigoEstacion", codigoEstacion, DbType.Int32);
            parameters.Add("@FechaIni", fecha, DbType.String);
            parameters.Add("@FechaFin", fechaFin, DbType.String);

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                Jarreos = connection.Query<Jarreo>("sp_consulta_jarreos", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return Jarreos;
        }
    }
}
