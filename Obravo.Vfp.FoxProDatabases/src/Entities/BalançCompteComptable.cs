using Obravo.Utilities.Dapper.DapperAttributeMapper;

namespace Obravo.Vfp.FoxProDatabases.Entities
{
    /// <summary>
    /// Represents the balance of an accounting account.
    /// </summary>
    [TableAttribute("balances")]
    public class BalançCompteComptable
    {
        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        [ColumnAttribute("cuenta")]
        public string Compte { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the account description.
        /// </summary>
        [ColumnAttribute("descr")]
        public string Descripcio { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether it is a final account.
        /// </summary>
        [ColumnAttribute("final")]
        public bool EsFinal { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether the account has been used.
        /// </summary>
        [ColumnAttribute("usada")]
        public bool EsUsada { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether the account belongs to the chart of accounts.
        /// </summary>
        [ColumnAttribute("pgc")]
        public bool EsPgc { get; set; } = false;

        /// <summary>
        /// Gets or sets the size of the auxiliar.
        /// </summary>
        [ColumnAttribute("lstwidth")]
        public int AuxiliarMida { get; set; } = 0;

        /// <summary>
        /// Gets or sets the auxiliar name.
        /// </summary>
        [ColumnAttribute("lstname")]
        public string AuxiliarNom { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the debit for the previous year.
        /// </summary>
        [ColumnAttribute("debe_ant")]
        public decimal DeureAnterior { get; set; } = 0;

        /// <summary>
        /// Gets or sets the credit for the previous year.
        /// </summary>
        [ColumnAttribute("haber_ant")]
        public decimal HaverAnterior { get; set; } = 0;

        /// <summary>
        /// Gets or sets the January debit.
        /// </summary>
        [ColumnAttribute("debe_ene")]
        public decimal DeureGener { get; set; } = 0;

        /// <summary>
        /// Gets or sets the January credit.
        /// </summary>
        [ColumnAttribute("haber_ene")]
        public decimal HaverGener { get; set; } = 0;

        /// <summary>
        /// Gets or sets the February debit.
        /// </summary>
        [ColumnAttribute("debe_feb")]
        public decimal DeureFebrer { get; set; } = 0;

        /// <summary>
        /// Gets or sets the February credit.
        /// </summary>
        [ColumnAttribute("haber_feb")]
        public decimal HaverFebrer { get; set; } = 0;

        /// <summary>
        /// Gets or sets the March debit.
        /// </summary>
        [ColumnAttribute("debe_mar")]
        public decimal DeureMarç { get; set; } = 0;

        /// <summary>
        /// Gets or sets the March credit.
        /// </summary>
        [ColumnAttribute("haber_mar")]
        public decimal HaverMarç { get; set; } = 0;

        /// <summary>
        /// Gets or sets the April debit.
        /// </summary>
        [ColumnAttribute("debe_abr")]
        public decimal DeureAbril { get; set; } = 0;

        /// <summary>
        /// Gets or sets the April credit.
        /// </summary>
        [ColumnAttribute("haber_abr")]
        public decimal HaverAbril { get; set; } = 0;

        /// <summary>
        /// Gets or sets the May debit.
        /// </summary>
        [ColumnAttribute("debe_may")]
        public decimal DeureMaig { get; set; } = 0;

        /// <summary>
        /// Gets or sets the May credit.
        /// </summary>
        [ColumnAttribute("haber_may")]
        public decimal HaverMaig { get; set; } = 0;

        /// <summary>
        /// Gets or sets the June debit.
        /// </summary>
        [ColumnAttribute("debe_jun")]
        public decimal DeureJuny { get; set; } = 0;

        /// <summary>
        /// Gets or sets the June credit.
        /// </summary>
        [ColumnAttribute("haber_jun")]
        public decimal HaverJuny { get; set; } = 0;

        /// <summary>
        /// Gets or sets the July debit.
        /// </summary>
        [ColumnAttribute("debe_jul")]
        public decimal DeureJuliol { get; set; } = 0;

        /// <summary>
        /// Gets or sets the July credit.
        /// </summary>
        [ColumnAttribute("haber_jul")]
        public decimal HaverJuliol { get; set; } = 0;

        /// <summary>
        /// Gets or sets the August debit.
        /// </summary>
        [ColumnAttribute("debe_ago")]
        public decimal DeureAgost { get; set; } = 0;

        /// <summary>
        /// Gets or sets the August credit.
        /// </summary>
        [ColumnAttribute("haber_ago")]
        public decimal HaverAgost { get; set; } = 0;

        /// <summary>
        /// Gets or sets the September debit.
        /// </summary>
        [ColumnAttribute("debe_sep")]
        public decimal DeureSetembre { get; set; } = 0;

        /// <summary>
        /// Gets or sets the September credit.
        /// </summary>
        [ColumnAttribute("haber_sep")]
        public decimal HaverSetembre { get; set; } = 0;

        /// <summary>
        /// Gets or sets the October debit.
        /// </summary>
        [ColumnAttribute("debe_oct")]
        public decimal DeureOctubre { get; set; } = 0;

        /// <summary>
        /// Gets or sets the October credit.
        /// </summary>
        [ColumnAttribute("haber_oct")]
        public decimal HaverOctubre { get; set; } = 0;

        /// <summary>
        /// Gets or sets the November debit.
        /// </summary>
        [ColumnAttribute("debe_nov")]
        public decimal DeureNovembre { get; set; } = 0;

        /// <summary>
        /// Gets or sets the November credit.
        /// </summary>
        [ColumnAttribute("haber_nov")]
        public decimal HaverNovembre { get; set; } = 0;

        /// <summary>
        /// Gets or sets the December debit.
        /// </summary>
        [ColumnAttribute("debe_dic")]
        public decimal DeureDesembre { get; set; } = 0;

        /// <summary>
        /// Gets or sets the December credit.
        /// </summary>
        [ColumnAttribute("haber_dic")]
        public decimal HaverDesembre { get; set; } = 0;

        /// <summary>
        /// Gets or sets the regularisation debit.
        /// </summary>
        [ColumnAttribute("debe_reg")]
        public decimal DeureRegularitzacio { get; set; } = 0;

        /// <summary>
        /// Gets or sets the regularisation credit.
        /// </summary>
        [ColumnAttribute("haber_reg")]
        public decimal HaverRegularitzacio { get; set; } = 0;

        /// <summary>
        /// Gets or sets the closure debit.
        /// </summary>
        [ColumnAttribute("debe_cie")]
        public decimal DeureTancament { get; set; } = 0;

        /// <summary>
        /// Gets or sets the closure credit.
        /// </summary>
        [ColumnAttribute("haber_cie")]
        public decimal HaverTancament { get; set; } = 0;

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        [ColumnAttribute("notes")]
        public string Anotacions { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether it was a subsidiary created by an auxiliar.
        /// </summary>
        [ColumnAttribute("FROMAUX")]
        public bool EsCreatPerUnAuxiliar { get; set; } = false;

        /// <summary>
        /// Opening balance carried over from the previous year, as debit minus credit; a positive
        /// value is a debit balance.
        /// </summary>
        public decimal SaldoAnterior => DeureAnterior - HaverAnterior;

        public decimal SaldoGener => DeureGener - HaverGener;

        public decimal SaldoFebrer => DeureFebrer - HaverFebrer;

        public decimal SaldoMarç => DeureMarç - HaverMarç;

        public decimal SaldoAbril => DeureAbril - HaverAbril;

        public decimal SaldoMaig => DeureMaig - HaverMaig;

        public decimal SaldoJuny => DeureJuny - HaverJuny;

        public decimal SaldoJuliol => DeureJuliol - HaverJuliol;

        public decimal SaldoAgost => DeureAgost - HaverAgost;

        public decimal SaldoSetembre => DeureSetembre - HaverSetembre;

        public decimal SaldoOctubre => DeureOctubre - HaverOctubre;

        public decimal SaldoNovembre => DeureNovembre - HaverNovembre;

        public decimal SaldoDesembre => DeureDesembre - HaverDesembre;

        /// <summary>
        /// Regularisation and closing entries are kept apart from the monthly movements, so that
        /// the other totals can leave them out.
        /// </summary>
        public decimal SaldoRegularitzacio => DeureRegularitzacio - HaverRegularitzacio;

        public decimal SaldoTancament => DeureTancament - HaverTancament;

        /// <summary>
        /// Only January to December are summed here; the opening, regularisation and closing debits
        /// are excluded.
        /// </summary>
        public decimal SaldoDeure => DeureGener + DeureFebrer + DeureMarç + DeureAbril + DeureMaig + DeureJuny + DeureJuliol + DeureAgost + DeureSetembre + DeureOctubre + DeureNovembre + DeureDesembre;

        /// <summary>
        /// Only January to December are summed here, matching SaldoDeure.
        /// </summary>
        public decimal SaldoHaver => HaverGener + HaverFebrer + HaverMarç + HaverAbril + HaverMaig + HaverJuny + HaverJuliol + HaverAgost + HaverSetembre + HaverOctubre + HaverNovembre + HaverDesembre;

        /// <summary>
        /// This equals SaldoDeure minus SaldoHaver: net movement for the year without the opening
        /// balance.
        /// </summary>
        public decimal SaldoDiferencia => SaldoGener + SaldoFebrer + SaldoMarç + SaldoAbril + SaldoMaig + SaldoJuny + SaldoJuliol + SaldoAgost + SaldoSetembre + SaldoOctubre + SaldoNovembre + SaldoDesembre;

        /// <summary>
        /// The opening balance plus the twelve months, but without regularisation and closing
        /// entries, so accounts 6 and 7 still show their yearly totals before the closing entries
        /// bring them to zero. The startup dashboard uses this value; for example, an opening of
        /// 100 with months netting -30 gives 70.
        /// </summary>
        public decimal SaldoFinal => SaldoAnterior + SaldoGener + SaldoFebrer + SaldoMarç + SaldoAbril + SaldoMaig + SaldoJuny + SaldoJuliol + SaldoAgost + SaldoSetembre + SaldoOctubre + SaldoNovembre + SaldoDesembre;

        /// <summary>
        /// Same as SaldoFinal plus the regularisation and closing entries; once a year is closed,
        /// this is usually zero for income and expense accounts.
        /// </summary>
        public decimal Saldo => SaldoAnterior + SaldoGener + SaldoFebrer + SaldoMarç + SaldoAbril + SaldoMaig + SaldoJuny + SaldoJuliol + SaldoAgost + SaldoSetembre + SaldoOctubre + SaldoNovembre + SaldoDesembre + SaldoRegularitzacio + SaldoTancament;

        /// <summary>
        /// Formatting with C2 uses the current culture's currency symbol and separators.
        /// </summary>
        public override string ToString()
            => $"{Compte} '{Descripcio}' {SaldoFinal:C2}";
    }
}
