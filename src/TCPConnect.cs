/*
 * Opens a TcpClient within a time limit by running the blocking connect on a background thread and
 * waiting on it with Join. The worker stores either the connected client or the caught exception
 * in shared fields. Connect resets those fields before each attempt and inspects them after the
 * wait. It returns the client, throws a TimeoutException when neither field was set in time, or
 * rethrows the worker's exception.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace DSULogger
{
    public class TcpConnect
    {
        public TcpConnect(string hostname, int port, int timeout)
        {
            _hostname = hostname;
            _port = port;
            _timeout = timeout;
        }

        public TcpClient Connect()
        {
            connected = false;
            exception = null;

            Thread connectThread = new Thread(new ThreadStart(BeginConnect));            
            connectThread.IsBackground = true;                                           
            
            connectThread.Start();
            // Join takes _timeout in milliseconds and returns early once BeginConnect finishes.
            connectThread.Join(_timeout);
            
            if (connected)
            {
                connectThread.Abort();
                return connection;
            }

            if (exception == null)
            {
                connectThread.Abort();
                string error = string.Format("Connection to {0} timed out", _hostname);
                throw new System.TimeoutException(error);
            }

            connectThread.Abort();
            throw exception;
        }

        private void BeginConnect()
        {
            try 
            { 
                connection = new TcpClient(_hostname, _port);
                connected = true; 
            }
            catch (Exception ex) {  exception = ex; }
        }

        private string _hostname;
        private int _port;
        private int _timeout;

        private TcpClient connection;
        private bool connected;
        private Exception exception;
    }
}
