/*
 * Pairs a room id with the id of the mafia that holds it; AdmTerritorios builds one per
 * rol_territorios row.
 */
namespace Plus.HabboHotel.Roleplay.Mafias
{
    public class Territorio
    {
        public int SalaId;
        public int MafiaId;

        public Territorio(int SalaId, int MafiaId)
        {
            this.SalaId = SalaId;
            this.MafiaId = MafiaId;
        }
    }
}
