// Stand-in for the real AlbuSoins sync server: timeline export (004 IPrintController).
// Print/ExportTimelineMark builds a plain PDF of the chosen events (as the author's pulls see them,
// ServerState.Rows: a received patient's records pushed by the sharer too), keeps it under a new id
// and answers that id; Print/DownloadExport?pdfId= sends the PDF. The PDF is written here by hand:
// PDF 1.4, one A4 page, Helvetica text lines, with a correct xref table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Auteur = Selvolia.Medical.AlbuSoinsV2.Synchro.Auteur;
using Patient = Selvolia.Medical.AlbuSoinsV2.Synchro.Patient;
using Traitement = Selvolia.Medical.AlbuSoinsV2.Synchro.Traitement;

namespace AlbuSoinsServer
{
    public sealed class PrintController : StandInController, IPrintController
    {
        public PrintController(Call _request) : base(_request)
        {
        }

        public Task<ActionResult> ExportTimelineMark(Guid _patient, Guid _auteur, List<Guid> _events, eSoftwareMark _mark)
        {
            if (_events == null || _events.Count == 0)
                return Done(EnvelopeResult.Fail("Aucun événement choisi pour l'export."));

            lock (State)
            {
                var patients = State.Rows(_auteur, nameof(Patient));
                if (!patients.TryGetValue(_patient, out Row patientRow) || patientRow.Deleted)
                    return Done(EnvelopeResult.Fail("Ce patient n'est pas sur le serveur."));
                var patient = patientRow.Json.ToObject<Patient>();
                var author = State.FindAccount(_auteur);
                var events = State.Rows(_auteur, nameof(Evenement));

                var lines = new List<string>
                {
                    $"Patient : {patient.FullName}" + (patient.DateNaissance > DateTime.MinValue ? $", né(e) le {patient.DateNaissance:dd/MM/yyyy}" : ""),
                    $"Exporté par : {(author != null ? author.FirstName + " " + author.Name : _auteur.ToString())}, le {DateTime.Now:dd/MM/yyyy HH:mm}",
                    "",
                };
                var found = _events.Distinct()
                    .Select(id => events.TryGetValue(id, out Row row) && !row.Deleted ? row.Json.ToObject<Evenement>() : null)
                    .Where(e => e != null && e.PatientId == _patient)
                    .OrderBy(e => e.DateCreation).ToList();
                foreach (var e in found)
                {
                    string text = string.Join(" : ", new[] { e.Nom, e.Description }.Where(t => !string.IsNullOrWhiteSpace(t)));
                    lines.Add($"{e.DateCreation:dd/MM/yyyy HH:mm}  {TypeName(e.Type)}  {text}".TrimEnd());
                }
                int missing = _events.Distinct().Count() - found.Count;
                if (missing > 0)
                    lines.Add($"({missing} événement(s) choisi(s) absent(s) du serveur)");

                var pdfId = Guid.NewGuid();
                State.Exports[pdfId] = Pdf.OnePage("Dossier de soins", lines);
                return Done(EnvelopeResult.Ok(pdfId));
            }
        }

        static string TypeName(eEvenementType _type)
        {
            switch ((int)_type)
            {
                case 1: return "Note";
                case 2: return "Photo";
                case 3: return "Traitement";
                case 4: return "Soin";
                case 5: return "Constante";
                case 6: return "Mémo vocal";
                case 7: return "Séquence";
                default: return "Événement";
            }
        }

        public Task<ActionResult> DownloadExport(Guid pdfId)
        {
            lock (State)
            {
                if (!State.Exports.TryGetValue(pdfId, out byte[] pdf))
                    return Done(EnvelopeResult.Fail("Export inconnu."));
                return Done(new BytesResult(pdf, "application/pdf", $"export-{pdfId}.pdf"));
            }
        }

        public Task<ActionResult> ExportTimeline(Guid _patient, Guid _auteur, List<Guid> _events, bool _isAlbus = true)
            => ExportTimelineMark(_patient, _auteur, _events, eSoftwareMark.AlbuSoins);

        public Task<ActionResult> ExportTimelineFree(Patient _patient, Auteur _auteur, List<Evenement> _events, List<Traitement> _traitements, List<Constante> _constantes,
            List<Auteur> _auteurs, List<BinaryData> _photos, DateTime firstEventDate, bool _isAlbus = true)
            => throw new NotSupportedException("Not called by the app.");

        public Task<ActionResult> ExportTimelineFreeMark(Patient _patient, Auteur _auteur, List<Evenement> _events, List<Traitement> _traitements, List<Constante> _constantes,
            List<Auteur> _auteurs, List<BinaryData> _photos, DateTime firstEventDate, eSoftwareMark _mark)
            => throw new NotSupportedException("Not called by the app.");
    }

    /// <summary>
    /// A minimal PDF 1.4: one A4 page of text lines in Helvetica (WinAnsi, so French accents show;
    /// other characters become '?'), long lines wrapped, what does not fit on the page cut with a
    /// note.
    /// </summary>
    public static class Pdf
    {
        const int Width = 95, MaxLines = 52;

        public static byte[] OnePage(string _title, IEnumerable<string> _lines)
        {
            var lines = _lines.SelectMany(Wrap).ToList();
            if (lines.Count > MaxLines)
                lines = lines.Take(MaxLines - 1).Append($"... ({lines.Count - MaxLines + 1} ligne(s) de plus)").ToList();

            var content = new StringBuilder();
            content.Append("BT\n/F1 16 Tf\n50 792 Td\n(").Append(Escape(_title)).Append(") Tj\n/F1 10 Tf\n14 TL\n0 -10 Td\n");
            foreach (string line in lines)
                content.Append("T* (").Append(Escape(line)).Append(") Tj\n");
            content.Append("ET\n");
            byte[] stream = Latin1(content.ToString());

            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                null, // the content stream
            };
            using (var pdf = new MemoryStream())
            {
                void Write(string _text) { byte[] b = Latin1(_text); pdf.Write(b, 0, b.Length); }
                var offsets = new List<long>();
                Write("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
                for (int i = 0; i < objects.Length; i++)
                {
                    offsets.Add(pdf.Position);
                    if (objects[i] != null)
                    {
                        Write($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
                        continue;
                    }
                    Write($"{i + 1} 0 obj\n<< /Length {stream.Length} >>\nstream\n");
                    pdf.Write(stream, 0, stream.Length);
                    Write("endstream\nendobj\n");
                }
                long xref = pdf.Position;
                Write($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                    Write(offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
                Write($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
                return pdf.ToArray();
            }
        }

        static IEnumerable<string> Wrap(string _line)
        {
            string rest = _line ?? "";
            while (rest.Length > Width)
            {
                int cut = rest.LastIndexOf(' ', Width);
                if (cut <= 0)
                    cut = Width;
                yield return rest.Substring(0, cut);
                rest = "    " + rest.Substring(cut).TrimStart();
            }
            yield return rest;
        }

        static string Escape(string _text)
            => new string(_text.Select(c => c < ' ' || c > '\u00ff' || c >= '\u007f' && c < '\u00a0' ? '?' : c).ToArray())
                .Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");

        static byte[] Latin1(string _text) => Encoding.Latin1.GetBytes(_text);
    }
}
