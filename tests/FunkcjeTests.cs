using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using taldavo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FunkcjeTests
{
    // Runs a call that opens modal windows; a timer on this thread records and closes each one.
    static List<string> ZamykajOkna(Action wywolanie)
    {
        List<string> tytuly = new List<string>();
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form okno in Application.OpenForms.Cast<Form>().ToList())
            {
                tytuly.Add(okno.Text);
                okno.Close();
            }
        };
        timer.Start();
        wywolanie();
        timer.Stop();
        return tytuly;
    }

    [Fact]
    public void WersjaPodajeNumer()
    {
        Assert.Equal("1.1.0", new funkcje().wersja());
    }

    [Fact]
    public void GpsOtwieraOknoAdresuIWracaPoZamknieciu()
    {
        Assert.Equal(new[] { "Marszałkowska 1, Warszawa" }, ZamykajOkna(() => new funkcje().gps("Marszałkowska 1, Warszawa")));
    }
}
