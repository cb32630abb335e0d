/*
 * Runs console scripts through Servidor.Ejecutar and checks what each player receives, plus rows
 * read back with Servidor.Consulta. The tests cover two players seeing each other, an unknown
 * login, a command versus an unknown word, an item toggled near and far, and an owner-only cancel
 * of a house sale.
 */
using Xunit;

namespace Plus.Tests
{
    /// <summary>
    /// The console jobs of the server: logging in, entering, walking, talking, commands,
    /// double-clicking furniture and logging out.
    /// </summary>
    public class NucleoTests
    {
        [Fact]
        public void DosJugadoresEntranCaminanYSeOyen()
        {
            string Salida = Servidor.Ejecutar(1500, "login ana", "login bob", "ana enter 1", "bob enter 1", "ana walk 2 2");
            Salida += Servidor.Ejecutar("ana say hola bob", "ana logout", "bob logout");

            Assert.Contains("[ana] room: 1 Calle Principal (ana)", Salida);
            // bob joins at 0,0, the spot where entering places him.
            Assert.Contains("[ana] enters: bob at 0,0", Salida);
            Assert.Contains("[bob] moves: ana to 2,2", Salida);
            Assert.Contains("[bob] chat ana: hola bob", Salida);
            Assert.Contains("[bob] leaves: ana", Salida);
        }

        [Fact]
        public void UnNombreDesconocidoNoEntra()
        {
            Assert.Contains("No existe el usuario nadie.", Servidor.Ejecutar("login nadie"));
        }

        [Fact]
        public void UnComandoSeEjecutaYUnaPalabraDesconocidaSeDice()
        {
            string Salida = Servidor.Ejecutar("login bob", "bob enter 2", "bob say :salaid", "bob say :noexiste", "bob logout");

            Assert.Contains("[bob] whisper: La sala actual es 2", Salida);
            // ":noexiste" is not a command, so it is spoken in chat as typed.
            Assert.Contains("[bob] chat bob: :noexiste", Salida);
        }

        [Fact]
        public void UnDobleClicCambiaElObjetoAlLadoYCaminaHastaElDeLejos()
        {
            // The state is read first so the expected toggle can be computed: "1" should become
            // "0", and anything else should become "1".
            string Antes = Servidor.Consulta("SELECT extra_data FROM items WHERE id = 1");
            string Lejos = Servidor.Ejecutar(3500, "login ana", "ana enter 1", "ana use 1");
            string Cerca = Servidor.Ejecutar("ana use 1", "ana logout");

            Assert.Contains("[ana] moves: ana to 5,6", Lejos);
            Assert.DoesNotContain("state", Lejos);
            Assert.Contains("[ana] item 1 state: " + (Antes == "1" ? "0" : "1"), Cerca);
            Assert.NotEqual(Antes, Servidor.Consulta("SELECT extra_data FROM items WHERE id = 1"));
        }

        [Fact]
        public void SoloElDuenoQuitaSuCasaDeLaVenta()
        {
            // bob is not the owner, so the sale flag stays "1". It only drops to "0" when ana
            // cancels.
            Servidor.Consulta("UPDATE rol_casas SET forsale = '1' WHERE id = 1");
            string Salida = Servidor.Ejecutar("login bob", "bob enter 3", "bob say :cancelarventaterreno");
            Assert.Equal("1", Servidor.Consulta("SELECT forsale FROM rol_casas WHERE id = 1"));

            Salida += Servidor.Ejecutar("login ana", "ana enter 3", "ana say :cancelarventaterreno", "ana logout", "bob logout");
            Assert.Equal("0", Servidor.Consulta("SELECT forsale FROM rol_casas WHERE id = 1"));
            Assert.Contains("[ana] whisper: Dejaste de vender tu terreno/casa.", Salida);
        }
    }
}
