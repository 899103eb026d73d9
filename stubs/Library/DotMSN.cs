// Stand-in for the DotMSN client library and the MSN service it signs in to (TEMPerV21/MSN.cs).
// Connect signs the account in locally: it then listens on 127.0.0.1, port DOTMSN_PORT (default
// 1863). A contact opens a conversation by connecting there and sending its address as the first
// line; each later line is a message to the program, and each SendMessage goes back as a line.
// The contact list is the file DOTMSN_CONTACTS (default msn-contacts.txt in the program folder),
// one address a line. CloseConnection signs out: it stops listening and ends the open conversations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DotMSN
{
    /// <summary>
    /// Messenger.Connect first checks the account: the user needs an '@' after at least one
    /// character, and the password must not be empty. It then starts the loopback listener and an
    /// accept thread. Each client gets a thread that takes the first line as the contact and raises
    /// ConversationCreated and then ContactJoin. Later lines are trimmed and raised as
    /// MessageReceived while Connected holds. SendMessage locks the client's writer and turns line
    /// breaks into " | ". Connect leaves Owner.Status unchanged.
    /// </summary>
    public enum MSNStatus { Online, Offline }

    public class Contact
    {
        public string Name { get; set; }
    }

    public class Owner : Contact
    {
        public MSNStatus Status { get; set; }
    }

    public class ContactEventArgs : EventArgs
    {
        public Contact Contact { get; set; }
    }

    public class ConversationEventArgs : EventArgs
    {
        public Conversation Conversation { get; set; }
    }

    public class Message
    {
        public string Text { get; set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public Message Message { get; set; }
    }

    public class Conversation
    {
        public delegate void ContactJoinHandler(Conversation sender, ContactEventArgs e);
        public delegate void MessageReceivedHandler(Conversation sender, MessageEventArgs e);
        public event ContactJoinHandler ContactJoin;
        public event MessageReceivedHandler MessageReceived;

        private readonly StreamWriter writer;

        internal Conversation(StreamWriter writer) { this.writer = writer; }

        public void SendMessage(string text)
        {
            lock (writer) { writer.WriteLine(text.Replace("\r", "").Replace("\n", " | ")); }
        }

        internal void Join(string name)
        {
            if (ContactJoin != null) ContactJoin(this, new ContactEventArgs { Contact = new Contact { Name = name } });
        }

        internal void Receive(string text)
        {
            if (MessageReceived != null) MessageReceived(this, new MessageEventArgs { Message = new Message { Text = text } });
        }
    }

    public class Messenger
    {
        public delegate void SynchronizationCompletedHandler(Messenger sender, EventArgs e);
        public delegate void ConversationCreatedHandler(Messenger sender, ConversationEventArgs e);
        public event SynchronizationCompletedHandler SynchronizationCompleted;
        public event ConversationCreatedHandler ConversationCreated;

        private TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public Messenger() { Owner = new Owner { Status = MSNStatus.Offline }; AllList = new List<Contact>(); }

        public bool Connected { get; private set; }
        public Owner Owner { get; private set; }
        public List<Contact> AllList { get; private set; }

        public static int Port
        {
            get { int p; return int.TryParse(Environment.GetEnvironmentVariable("DOTMSN_PORT"), out p) ? p : 1863; }
        }

        public static string ContactsFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("DOTMSN_CONTACTS")
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "msn-contacts.txt");
            }
        }

        /// <summary>Signs in; throws when the account is malformed or the service port is taken.</summary>
        public void Connect(string user, string password)
        {
            if (string.IsNullOrEmpty(user) || user.IndexOf('@') <= 0 || string.IsNullOrEmpty(password))
                throw new ArgumentException("Sign-in refused for " + user);
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Owner.Name = user;
            Connected = true;
            Thread t = new Thread(AcceptLoop);
            t.IsBackground = true;
            t.Start(listener);
        }

        public void SynchronizeList()
        {
            AllList.Clear();
            if (File.Exists(ContactsFile))
                foreach (string line in File.ReadAllLines(ContactsFile))
                    if (line.Trim().Length > 0) AllList.Add(new Contact { Name = line.Trim() });
            if (SynchronizationCompleted != null) SynchronizationCompleted(this, EventArgs.Empty);
        }

        public void CloseConnection()
        {
            Connected = false;
            Owner.Status = MSNStatus.Offline;
            if (listener != null) listener.Stop();
            listener = null;
            lock (clients) { foreach (TcpClient c in clients) c.Close(); clients.Clear(); }
        }

        private void AcceptLoop(object state)
        {
            TcpListener l = (TcpListener)state;
            while (true)
            {
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (clients) clients.Add(client);
                Thread t = new Thread(Serve);
                t.IsBackground = true;
                t.Start(client);
            }
        }

        private void Serve(object state)
        {
            using (TcpClient client = (TcpClient)state)
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
            using (StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true })
            {
                try
                {
                    string name = reader.ReadLine();
                    if (name == null || !Connected) return;
                    Conversation conversation = new Conversation(writer);
                    if (ConversationCreated != null) ConversationCreated(this, new ConversationEventArgs { Conversation = conversation });
                    conversation.Join(name.Trim());
                    string line;
                    while (Connected && (line = reader.ReadLine()) != null)
                        conversation.Receive(line.Trim());
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }
    }
}
