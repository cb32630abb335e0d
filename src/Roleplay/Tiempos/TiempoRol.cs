/*
 * Runs repeating callbacks on System.Threading timers. TiempoRol belongs to one player's client
 * and TiempoSistema to the whole game; each subclass supplies Execute, which the base calls every
 * Tiempo milliseconds. AdmTiempos and AdmTiempoSistema keep at most one running instance per type
 * key, build instances from the key in a switch and start a default instance when constructed.
 * Ending an instance stops its timer and removes its key from the owning manager, so the same key
 * can be created again.
 */
using System;
using System.Threading;
using System.Collections.Concurrent;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempos.Tipos;
using Plus.Utilities;
using Plus.Communication.Packets.Outgoing.Notifications;

namespace Plus.HabboHotel.Roleplay.Tiempos
{
    public abstract class TiempoRol
    {
        public GameClient Client;
        public string Tipo;
        /// <summary>
        /// Countdown that subclasses lower inside Execute. When Duracion is false, the base ends
        /// the timer once this reaches 0 or less.
        /// </summary>
        public int TiempoRestante = 0;
        private int Tiempo;
        /// <summary>
        /// Tick counters for subclasses; the base never reads them.
        /// </summary>
        public int TiempoCuenta = 0;
        public int TiempoCuenta2 = 0;
        public int TiempoOriginal = 0;
        private Timer Temporizador;
        /// <summary>
        /// When true, the base never ends the timer itself, so Execute must call Finalizar.
        /// </summary>
        private bool Duracion;
        public object[] Parametros;
        public CryptoRandom Random = new CryptoRandom();

        public abstract void Execute();

        public TiempoRol(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros)
        {
            this.Tipo = Tipo;
            this.Client = Client;
            this.Tiempo = Tiempo;
            this.Duracion = Duracion;
            this.Parametros = Parametros;
            // The timer first fires after Tiempo ms and then repeats every Tiempo ms on
            // thread-pool threads. It is therefore already running when the object is built,
            // before any manager stores it.
            this.Temporizador = new Timer(Fin, null, Tiempo, Tiempo);
        }

        private void Fin(object State)
        {
            try
            {
                Execute();

                // Execute may already have called Finalizar, which sets Temporizador to null, and
                // the null check then skips re-arming. With Duracion false the timer keeps its
                // period, so it goes on ticking while TiempoRestante is above 0.
                if (Duracion && Temporizador != null)
                {
                    Temporizador.Change(Tiempo, Tiempo);
                }
                else
                {
                    if (TiempoRestante <= 0) Finalizar();
                }
            }
            catch (Exception)
            {
                // Any exception thrown by Execute ends the timer.
                Finalizar();
            }
        }
        public void Finalizar()
        {
            try
            {
                // A second call returns here and has no further effect, as when Execute calls
                // Finalizar and Fin then calls it again.
                if (Temporizador == null) return;
                // Change(-1, -1) stops further callbacks before the timer is disposed; a callback
                // that is already running still finishes.
                Temporizador.Change(-1, -1);
                Temporizador.Dispose();
                Temporizador = null;

                if (Client != null && Client.GetRoleplay() != null)
                {
                    TiempoRol Sobrante;
                    // Removing the entry by Tipo frees the key, so CrearTiempo can start a new
                    // timer of the same type for this client.
                    Client.GetRoleplay().AdmTiempos.TiemposActivos.TryRemove(this.Tipo, out Sobrante);
                }
            }
            catch (Exception) { }
        }
    }
    /// <summary>
    /// Follows the same life cycle as TiempoRol but has no client; ending it removes its key from
    /// Juego.AdmTiempos.
    /// </summary>
    public abstract class TiempoSistema
    {
        public string Tipo;
        private int Tiempo;
        public int TiempoRestante = 0;
        public int TiempoCuenta = 0;
        public int TiempoCuenta2 = 0;
        public int TiempoOriginal = 0;
        private Timer Temporizador;
        private bool Duracion;
        public object[] Parametros;
        public CryptoRandom Random = new CryptoRandom();

        public abstract void Execute();

        public TiempoSistema(string Tipo, int Tiempo, bool Duracion, object[] Parametros)
        {
            this.Tipo = Tipo;
            this.Tiempo = Tiempo;
            this.Duracion = Duracion;
            this.Parametros = Parametros;
            this.Temporizador = new Timer(Fin, null, Tiempo, Tiempo);
        }
        private void Fin(object Estado)
        {
            try
            {
                Execute();

                if (Duracion && Temporizador != null)
                {
                    Temporizador.Change(Tiempo, Tiempo);
                }
                else
                {
                    if (TiempoRestante <= 0) FinalizarTiempo();
                }
            }
            catch (Exception)
            {
                FinalizarTiempo();
            }
        }
        public void FinalizarTiempo()
        {
            try
            {
                if (Temporizador == null) return;
                Temporizador.Change(-1, -1);
                Temporizador.Dispose();
                Temporizador = null;

                if (Juego.AdmTiempos != null)
                {
                    TiempoSistema Sobrante;
                    Juego.AdmTiempos.TiemposActivos.TryRemove(this.Tipo, out Sobrante);
                }
            }
            catch (Exception) { }
        }
    }

    public class AdmTiempos
    {
        /// <summary>
        /// Keyed by type string. CrearTiempo refuses a key that is already present, so a client
        /// runs one timer per type.
        /// </summary>
        public ConcurrentDictionary<string, TiempoRol> TiemposActivos;
        public GameClient Client;

        public AdmTiempos(GameClient Client)
        {
            this.Client = Client;
            // The dictionary and Client must both be set before CrearTiempo runs, because it
            // stores into the one and hands the other to the new timer. The constructor then
            // starts a repeating "hambre" timer every 1000 ms.
            this.TiemposActivos = new ConcurrentDictionary<string, TiempoRol>();

            // Creación sistema predeterminado //
            CrearTiempo("hambre", 1000, true); 
        }

        /// <summary>
        /// Returns null and starts nothing when the key is already running or the switch does not
        /// know it. Otherwise the new instance, already ticking, is stored and returned. Duracion
        /// defaults to false, so such a timer ends once its TiempoRestante runs out.
        /// </summary>
        public TiempoRol CrearTiempo(string Tipo, int Tiempo, bool Duracion = false, params object[] Parametros)
        {
            if (TiemposActivos.ContainsKey(Tipo)) return null;
            TiempoRol Nuevo = ObtenerTiempo(Tipo, Tiempo, Duracion, Parametros);
            if (Nuevo == null) return null;

            TiemposActivos.TryAdd(Tipo, Nuevo);
            return Nuevo;
        }

        /// <summary>
        /// Maps each known key to its subclass and passes the manager's Client; an unknown key
        /// gives null.
        /// </summary>
        private TiempoRol ObtenerTiempo(string Tipo, int Tiempo, bool Duracion, object[] Parametros)
        {
            switch (Tipo)
            {// Oficios //
                case "ambulancia": return new AmbulanciaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Base //
                case "hambre": return new HambreTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "vida": return new VidaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "muerto": return new MuertoTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Prisión //
                case "prision": return new PrisionTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "paralizar": return new ParalizarTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "fuga": return new FugaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Robos //
                case "boveda": return new BovedaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "cajero": return new CajeroTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "sala": return new SalaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "territorio": return new TerritorioTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Trabajos //
                case "trabajo": return new TrabajoTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // RPG //
                case "entrenamiento": return new EntrenamientoTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "lectura": return new LecturaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Ventas RPG //
                case "piedra": return new PicarPiedraTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "roboauto": return new RobarAutoTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "gasolina": return new GasolinaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Banco //
                case "sancion": return new SancionTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Minijuegos //
                case "cultivo": return new CultivosTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Administración //
                case "mina": return new MinaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "inmunidad": return new InmunidadTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "valores": return new ValoresTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                // Tiempos Unidireccionales //
                case "taxi": return new TaxiTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "lago": return new LagoTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "pesca": return new PescaTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                case "manguera": return new MangueraTiempo(Tipo, Client, Tiempo, Duracion, Parametros);
                default: break;
            }
            return null;
        }

        public void FinalizarTiempos()
        {
            // Values returns a snapshot, so timers that remove themselves through Finalizar do not
            // disturb the loop.
            lock (this.TiemposActivos.Values)
            {
                foreach (var Activo in this.TiemposActivos.Values)
                    Activo.Finalizar();
            }
        }
    }
    
    public class AdmTiempoSistema
    {
        public ConcurrentDictionary<string, TiempoSistema> TiemposActivos;

        /// <summary>
        /// Starts a repeating "incendio" timer every 1000 ms. Here Duracion has no default and must
        /// be passed.
        /// </summary>
        public AdmTiempoSistema()
        {
            this.TiemposActivos = new ConcurrentDictionary<string, TiempoSistema>();

            // Creación sistema predeterminado //
            CrearTiempo("incendio", 1000, true); 
        }

        public TiempoSistema CrearTiempo(string Tipo, int Tiempo, bool Duracion, params object[] Parametros)
        {
            if (TiemposActivos.ContainsKey(Tipo)) return null;
            TiempoSistema Nuevo = ObtenerTiempo(Tipo, Tiempo, Duracion, Parametros);
            if (Nuevo == null) return null;

            TiemposActivos.TryAdd(Tipo, Nuevo);
            return Nuevo;
        }

        private TiempoSistema ObtenerTiempo(string Tipo, int Tiempo, bool Duracion, object[] Parametros)
        {
            switch (Tipo)
            {// Sistemas //
                case "incendio": return new IncendioTiempo(Tipo, Tiempo, Duracion, Parametros);
                case "incendiosala": return new IncendioSalaTiempo(Tipo, Tiempo, Duracion, Parametros);
                case "bomba": return new BombaTiempo(Tipo, Tiempo, Duracion, Parametros);
                default: break;
            }
            return null;
        }

        public void FinalizarTiempos()
        {
            lock (this.TiemposActivos.Values)
            {
                foreach (var Activo in this.TiemposActivos.Values)
                    Activo.FinalizarTiempo();
            }
        }
    }
}
