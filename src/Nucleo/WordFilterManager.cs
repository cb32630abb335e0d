using System;
using System.Linq;
using Plus.Database.Interfaces;

namespace Plus.HabboHotel.Rooms.Chat.Filter
{
    public partial class WordFilterManager
    {
        /// <summary>
        /// Agrega la palabra al filtro desde ya y la guarda a nombre de quien la agregó; una
        /// palabra que ya está se queda como estaba.
        /// </summary>
        public void AgregarFiltro(string Palabra, int UsuarioId)
        {
            lock (_words)
            {
                if (_words.Contains(Palabra, StringComparer.OrdinalIgnoreCase))
                {
                    return;
                }
                _words.Add(Palabra);
            }
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("INSERT IGNORE INTO wordfilter (word, addedby) VALUES (@palabra, @usuario)");
                dbClient.AddParameter("palabra", Palabra);
                dbClient.AddParameter("usuario", UsuarioId);
                dbClient.RunQuery();
            }
        }
    }
}
