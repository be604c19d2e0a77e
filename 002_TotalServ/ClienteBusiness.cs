/*
 * Client queries that hand each request to ClienteRepository with a connection string read from
 * DataRepository when the call is made. Lookups by code or by search text use the central
 * connection. The balance and due-invoice reports use the TG connection, and every method
 * overwrites one shared string field before its repository call.
 */
using System.Collections.Generic;
using Total.Data;
using Total.Models;

namespace Total.Business
{
    public class ClienteBusiness
    {
        string ConnectionStringCentral;
        string ConnectionStringEstacion;

        public ClienteRepository Repository { get; set; }
        public DataRepository DataRepository { get; set; }

        public ClienteBusiness()
        {
            Repository = new ClienteRepository();
            DataRepository = new DataRepository();
        }

        /// <summary>
        /// tarjeta defaults to null, so a caller may look up a client by code alone. Both values
        /// reach the repository unchanged.
        /// </summary>
        public Cliente ObtenerCliente(int codigo, int? tarjeta = null)
        {
            ConnectionStringCentral = DataRepository.ConexionCentral();
            return Repository.ObtenerCliente(ConnectionStringCentral, codigo, tarjeta);
        }

        public List<Cliente> ObtenerClientes(string busqueda)
        {
            ConnectionStringCentral = DataRepository.ConexionCentral();
            return Repository.ObtenerClientes(ConnectionStringCentral, busqueda);
        }

        public List<SaldoClientes> ObtenerSaldoClientes()
        {
            ConnectionStringCentral = DataRepository.ConexionTG();
            return Repository.ObtenerSaldoClientes(ConnectionStringCentral);
        }

        public List<FacturasAVencer> ObtenerFacturasAVencer()
        {
            ConnectionStringCentral = DataRepository.ConexionTG();
            return Repository.ObtenerFacturasAVencer(ConnectionStringCentral);
        }
    }
}
