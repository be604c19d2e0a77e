/*
 * Reads customer data in four ways: one customer by code with an optional vehicle linked to a
 * card, a substring search over code, name and RFC, and two stored-procedure reports for balances
 * and invoices. Each method opens its own SqlConnection from the string it is given and disposes
 * it before returning, so calls share no state.
 */
using Dapper;
using System.Data.SqlClient;
using Total.Models;
using System.Linq;
using System.Collections.Generic;
using System.Data;

namespace Total.Data
{
    public class ClienteRepository
    {
        /// <summary>
        /// Returns null when no customer has the code. Vehiculo is filled only when tarjeta is
        /// positive and the customer row exists; otherwise it stays as the model leaves it.
        /// </summary>
        public Cliente ObtenerCliente(string connectionString, int codigo, int? tarjeta = null)
        {
            Cliente cliente = new Cliente();

            // Nullable address and mail columns come back as empty strings. Saldo turns a null or
            // negative mtodis into 0, so a mtodis of -150 is returned as 0.
            string query = @"
            SELECT cod 'Id'
	            , satuso 'UsoCFDI'
	            , den 'Nombre'
	            , rfc 'RFC'
	            , ISNULL(dom, '') 'Calle'
	            , ISNULL(domnroext, '') 'NoExterior'
	            , ISNULL(domnroint, '') 'NoInterior'
	            , ISNULL(col, '') 'Colonia'
	            , ISNULL(ciu, '') 'Municipio'
	            , ISNULL(est, '') 'Estado' 
	            , ISNULL(pai, '') 'Pais'
	            , ISNULL(codpos, '') 'CodigoPostal'
	            , ISNULL(correo, '') 'Correo'
                , CASE WHEN ISNULL(mtodis, 0) < 0 THEN 0 ELSE ISNULL(mtodis, 0) END 'Saldo'
            FROM Clientes (NOLOCK)
            WHERE cod = @codigo";

            string queryVehiculo = "";

            // A null tarjeta compares as false here, and so does 0, so both cases skip the vehicle
            // query and leave queryVehiculo empty.
            if (tarjeta > 0)
            {
                queryVehiculo = @"
                SELECT ISNULL(plc, '') 'VehiculoDesc'
                       ,CONVERT(VARCHAR(100), nroeco) 'NroEco'
                       ,ISNULL(nropat, '') 'NroPat'
                       ,ISNULL(acumes, 0) 'AcumMes'
                       ,ISNULL(rut, '') 'Ruta'
                FROM ClientesVehiculos 
                WHERE tar = @tarjeta AND codcli = @codigo";
            }

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // Both queries run on the same SqlConnection object, and Dapper opens and closes
                // the closed connection around each call. FirstOrDefault keeps only the first row
                // returned for the code.
                cliente = connection.Query<Cliente>(query, new { codigo }).FirstOrDefault();

                if (cliente != null && !string.IsNullOrEmpty(queryVehiculo))
                {
                    // tarjeta is non-null at this point because queryVehiculo is set only when
                    // tarjeta > 0. Only the first vehicle row matching both the card and the
                    // customer is kept.
                    cliente.Vehiculo = connection.Query<Vehiculo>(queryVehiculo, new { tarjeta = tarjeta.Value, codigo }).FirstOrDefault();
                }
            }
            return cliente;
        }

        public List<Cliente> ObtenerClientes(string connectionString, string busqueda)
        {
            List<Cliente> clientes = new List<Cliente>();

            // Each field is matched with a wildcard on both sides, so "AB" finds any code, name or
            // RFC that contains AB anywhere. An empty busqueda matches every row whose columns are
            // not null.
            string query = @"
            SELECT cod 'Id'
	            , den 'Nombre'
	            , rfc 'RFC'
	            , ISNULL(correo, '') 'Correo'
            FROM Clientes (NOLOCK)
            WHERE cod LIKE '%' + @busqueda + '%' OR den LIKE '%' + @busqueda + '%' OR rfc LIKE '%' + @busqueda + '%'";

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                clientes = connection.Query<Cliente>(query, new { busqueda }).ToList();
            }

            return clientes;
        }

        public List<SaldoClientes> ObtenerSaldoClientes(string connectionString)
        {
            List<SaldoClientes> saldoClientes = new List<SaldoClientes>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // The procedure takes no parameters, and its result columns are mapped onto
                // SaldoClientes by name.
                saldoClientes = connection.Query<SaldoClientes>("sp_consulta_saldo_clientes", commandType: CommandType.StoredProcedure).ToList();
            }

            return saldoClientes;
        }

        public List<FacturasAVencer> ObtenerFacturasAVencer(string connectionString)
        {
            List<FacturasAVencer> facturasAVencer = new List<FacturasAVencer>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // Returns an empty list when sp_consulta_facturas yields no rows. Columns map onto
                // FacturasAVencer by name.
                facturasAVencer = connection.Query<FacturasAVencer>("sp_consulta_facturas", commandType: CommandType.StoredProcedure).ToList();
            }

            return facturasAVencer;
        }
    }
}
