/*
 * Runs funkcje against both gateway addresses, with tests forced to run one at a time because they
 * all share the static settings and the open-window list. The Bramki fixture is created once for
 * the test class: it launches a Python process, waits for its port, then rewrites both gateway
 * settings to loopback URLs ending in /produkcja and /test. ZamykajOkna lets tests drive calls
 * that block in modal windows. The submission tests check that the receipt names the returned
 * reference and the SHA-256 digest of the sent bytes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using taldavo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the gateway stand-in (stubs/bramka.py) on a free port and points both gateway settings at it.
public class Bramki : IDisposable
{
    /// <summary>
    /// Climbs four directories from the test output folder, and the certificate and script paths
    /// are built from that root.
    /// </summary>
    public static readonly string Katalog = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly int Port = WolnyPort();
    readonly Process stub;

    public Bramki()
    {
        // Runs python3 from PATH without a shell, with the script path quoted so a root containing
        // spaces still works; the port is the only argument.
        stub = Process.Start(new ProcessStartInfo("python3", $"\"{Katalog}/stubs/bramka.py\" {Port}") { UseShellExecute = false });
        // Polls at most 100 times at 100 ms, about ten seconds, and then continues even if the
        // port never opened.
        for (int i = 0; i < 100 && !Dostepny(); i++) System.Threading.Thread.Sleep(100);
        Ustaw(Port);
    }

    public static void Ustaw(int port)
    {
        // Settings is internal to the funkcje assembly, so it is reached by reflection; the
        // indexer changes only the in-memory values that later proxies read.
        var s = (ApplicationSettingsBase)typeof(funkcje).Assembly.GetType("taldavo.Properties.Settings").GetProperty("Default").GetValue(null);
        s["taldavo_mf_bramka_GateService"] = $"http://127.0.0.1:{port}/produkcja";
        s["taldavo_mf_bramka_test_GateService"] = $"http://127.0.0.1:{port}/test";
    }

    public static int WolnyPort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        // Port 0 makes the system pick a free loopback port, which is read back before the
        // listener is released.
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    bool Dostepny()
    {
        // A refused connection throws SocketException and counts as not ready; other exceptions
        // propagate.
        try { new TcpClient("127.0.0.1", Port).Close(); return true; } catch (SocketException) { return false; }
    }

    public void Dispose() => stub.Kill();
}

public class FunkcjeTests : IClassFixture<Bramki>
{
    readonly Bramki bramki;
    readonly string certyfikat = Path.Combine(Bramki.Katalog, "tests/certyfikat.cer");

    public FunkcjeTests(Bramki bramki) => this.bramki = bramki;

    // Runs a call that opens modal windows; a timer on this thread records and closes each one.
    static List<string> ZamykajOkna(Action wywolanie)
    {
        List<string> tytuly = new List<string>();
        // A Windows Forms timer ticks through this thread's message loop, which a modal window
        // keeps pumping, so it fires while the call below is blocked.
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            // ToList copies the forms first, because closing one removes it from OpenForms during
            // the loop.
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

    [Theory]
    [InlineData("produkcja")]
    [InlineData("test")]
    public void WyslanyDokumentDostajeUpo(string bramka)
    {
        var f = new funkcje();
        byte[] dokument = Encoding.UTF8.GetBytes("<Deklaracja><Kwota>" + bramka + "</Kwota></Deklaracja>");
        // The expected digest is taken over the raw bytes, not their base64 text.
        string skrot = Convert.ToBase64String(SHA256.Create().ComputeHash(dokument));
        foreach (var wyslij in new Func<string, string, string, string>[] { f.wyslij_deklaracje_podpis, f.wyslij_deklaracje })
        {
            string wynik = wyslij(bramka, Convert.ToBase64String(dokument), certyfikat);
            // Element 1 is the text between the tags, e.g. "<refid>abc</refid><status>1</status>"
            // gives "abc"; missing tags throw here.
            string refId = wynik.Split(new[] { "<refid>", "</refid>" }, StringSplitOptions.None)[1];
            Assert.NotEmpty(refId);
            Assert.Matches("<status>[0-9]+</status>$", wynik);
            string upo = f.edek(bramka, refId, certyfikat);
            // Regex.Escape is needed because base64 may contain '+', which a pattern would treat
            // as a quantifier.
            Assert.Matches($"^<ns:upo><UPO><NumerReferencyjny>{refId}</NumerReferencyjny><Dokument>Deklaracja</Dokument><SkrotDokumentu algorytm=\"SHA-256\">{Regex.Escape(skrot)}</SkrotDokumentu>.*</UPO></ns:upo><ns:status>200</ns:status>", upo);
        }
    }

    [Fact]
    public void NieznanaReferencjaNieMaUpo()
    {
        string wynik = new funkcje().edek("produkcja", "nieznana");
        Assert.StartsWith("<ns:status>300</ns:status>", wynik);
        Assert.DoesNotContain("upo>", wynik);
    }

    [Theory]
    [InlineData("produkcja", 1)]
    [InlineData("test", 2)]
    public void XmlNieWBase64PokazujeBladIZwracaPustyWynik(string bramka, int okna)
    {
        string wynik = "";
        // The input is not valid base64, so the call fails and the result keeps both elements
        // empty.
        var tytuly = ZamykajOkna(() => wynik = new funkcje().wyslij_deklaracje_podpis(bramka, "to nie base64!", certyfikat));
        Assert.Equal(Enumerable.Repeat("Aplikacja Taldavo", okna), tytuly);
        Assert.Equal("<refid></refid><status></status>", wynik);
    }

    [Fact]
    public void EdekBezBramkiPokazujeBladIZwraca0()
    {
        string wynik = "";
        // Points the settings at a port with nothing listening, so the call cannot connect.
        Bramki.Ustaw(Bramki.WolnyPort());
        var tytuly = ZamykajOkna(() => wynik = new funkcje().edek("produkcja", "abc"));
        // Restored before the asserts, so a failing assertion does not leave later tests pointing
        // at the dead port.
        Bramki.Ustaw(bramki.Port);
        Assert.Equal(new[] { "Aplikacja Taldavo" }, tytuly);
        Assert.Equal("0", wynik);
    }
}
