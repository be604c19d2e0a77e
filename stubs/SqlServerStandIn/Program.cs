// Sustituto de SQL Server para este proyecto (ejecuciones locales y pruebas); NO es parte del producto.
// SQL Server no se tiene aquí, así que este pequeño programa escucha en 127.0.0.1:1433, habla lo
// suficiente de TDS (7.4, sin TLS) para el System.Data.SqlClient de Mono y ejecuta cada solicitud en
// PostgreSQL (base total): la llamada a un procedimiento almacenado `sp_x @a=..` se ejecuta como
// SELECT * FROM sp_x("a" => ..); sp_executesql ejecuta la sentencia tras la pequeña reescritura de
// T-SQL de TSql.cs (funciones auxiliares en compat.sql).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    static int Main()
    {
        string pg = "Host=127.0.0.1;Username=total;Password=total;Database=total";
        int port = 1433;
        var db = new Database(pg);
        db.LoadCompat(Path.Combine(AppContext.BaseDirectory, "compat.sql"));
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Sustituto de SQL Server en 127.0.0.1:" + port + " -> PostgreSQL");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, db).Run()) { IsBackground = true }.Start();
        }
    }
}

// Una conexión TDS: PRELOGIN, LOGIN7 y luego solicitudes RPC hasta que el cliente cierra.
class Session
{
    const byte PRELOGIN = 18, LOGIN7 = 16, RPC = 3, ATTENTION = 6, REPLY = 4;
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly Database db;
    int packetSize = 4096;
    byte packetId;

    public Session(TcpClient client, Database db)
    {
        this.client = client;
        this.db = db;
        net = client.GetStream();
        client.NoDelay = true;
    }

    public void Run()
    {
        try
        {
            using (client)
            {
                while (true)
                {
                    byte type;
                    byte[] data = ReadMessage(out type);
                    if (data == null) return;
                    // Only PRELOGIN, LOGIN7, RPC and ATTENTION are handled. A SQL batch (type 1)
                    // gets an error reply, unlike SQL Server, which runs it.
                    if (type == PRELOGIN) Send(Tds.PreloginReply());
                    else if (type == LOGIN7)
                    {
                        int size;
                        Send(Tds.LoginReply(data, out size));
                        packetSize = size;
                    }
                    else if (type == RPC) Send(Rpc(data));
                    else if (type == ATTENTION) Send(Tds.Done(Tds.DONE, 0x20, 0, 0));
                    else Send(Tds.ErrorReply("El sustituto de SQL Server solo atiende solicitudes RPC (tipo de paquete " + type + ")", Tds.DONE));
                }
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    byte[] Rpc(byte[] data)
    {
        RpcRequest req;
        try { req = RpcRequest.Parse(data); }
        catch (Exception e)
        {
            Console.WriteLine("rpc: no se puede leer la solicitud: " + e.Message);
            return Tds.ErrorReply(e.Message, Tds.DONEPROC);
        }
        try
        {
            Result res = db.Run(req);
            Console.WriteLine(req.Describe() + ": " + res.Rows.Count + " fila(s)");
            return Tds.RpcReply(req, res);
        }
        catch (Exception e)
        {
            string msg = e is Npgsql.PostgresException pe ? pe.MessageText : e.Message;
            Console.WriteLine(req.Describe() + ": error: " + msg);
            return Tds.ErrorReply(msg, Tds.DONEPROC);
        }
    }

    // Un mensaje puede llegar en varios paquetes; el último lleva el bit EOM (0x01) en su estado.
    // Los bits RESETCONNECTION (0x08, 0x10) no piden nada aquí: no se guarda estado de sesión.
    byte[] ReadMessage(out byte type)
    {
        type = 0;
        var message = new MemoryStream();
        byte[] header = new byte[8];
        bool first = true;
        while (true)
        {
            if (!ReadExact(header, 8)) return null;
            if (first) type = header[0];
            first = false;
            int length = (header[2] << 8) | header[3];
            byte[] body = new byte[Math.Max(0, length - 8)];
            if (!ReadExact(body, body.Length)) return null;
            message.Write(body, 0, body.Length);
            if ((header[1] & 0x01) != 0) return message.ToArray();
        }
    }

    bool ReadExact(byte[] buffer, int count)
    {
        int done = 0;
        while (done < count)
        {
            int n = net.Read(buffer, done, count - done);
            if (n <= 0) return false;
            done += n;
        }
        return true;
    }

    // Parte una respuesta en paquetes del tamaño negociado.
    void Send(byte[] payload)
    {
        int room = packetSize - 8, offset = 0;
        do
        {
            int n = Math.Min(room, payload.Length - offset);
            bool last = offset + n >= payload.Length;
            byte[] packet = new byte[n + 8];
            packet[0] = REPLY;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            // The SPID is fixed at 0x33 for every connection, unlike SQL Server, which reports
            // each session's own SPID.
            packet[4] = 0; packet[5] = 0x33;
            packet[6] = ++packetId;
            Buffer.BlockCopy(payload, offset, packet, 8, n);
            net.Write(packet, 0, packet.Length);
            offset += n;
        } while (offset < payload.Length);
    }
}
