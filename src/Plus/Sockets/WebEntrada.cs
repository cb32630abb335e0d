/*
 * Holds one JSON message from a web client: the claimed user id, an event name, a string payload
 * and a JSON flag. The JsonProperty names fix the keys that Json.NET reads.
 */
using Newtonsoft.Json;
using Plus.Communication.Packets.Outgoing;

namespace Plus.Sockets
{
    class WebEntrada
    {
        [JsonProperty(PropertyName = "UsuarioId")]
        public int UsuarioId { get; set; }
       

        [JsonProperty(PropertyName = "Evento")]
        public string Evento { get; set; }

        [JsonProperty(PropertyName = "Datos")]
        public string Datos{ get; set; }

        [JsonProperty(PropertyName = "JSON")]
        public bool JSON { get; set; }

        /// <summary>
        /// With no parameterless constructor, Json.NET builds the object through this one and
        /// matches its parameter names to the JSON keys.
        /// </summary>
        public WebEntrada(int UsuarioId, string Evento, string Datos, bool JSON)
        {
            this.UsuarioId = UsuarioId;
            this.Evento = Evento;
            this.Datos = Datos;
            this.JSON = JSON;

        }
    }
}
