// Stand-in for the real AlbuSoins sync server: everything it remembers, in memory for the life of
// the process (no database, nothing written to disk). Controllers take the lock on the instance
// around each request's work.
//  - accounts by login;
//  - synced rows per author and table ("Patient", "Evenement", "Sequence", …), kept as the JSON the
//    app sent, each with a version taken from one clock that only grows (it is also the V2
//    timestamp and the V1 TS); an author pulls his own rows and those of the patients he holds,
//    whoever pushed them (Rows);
//  - per author, device and table, the version of each row that device has acknowledged (V1
//    Discharge) or sent itself (Push), so a row is resent only when it changed since;
//  - media files, patient shares, confirmed imports and shares, exported PDFs, dump files, and the
//    mails the real server would send (recorded, not sent).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace AlbuSoinsServer
{
    /// <summary>One stored row: the JSON last pushed, its version, and whether it is deleted.</summary>
    public sealed class Row
    {
        public JObject Json { get; set; }
        public long Version { get; set; }
        public bool Deleted { get; set; }
    }

    public sealed class Account
    {
        public string Login { get; set; }
        public string PasswordHash { get; set; }
        public string FirstName { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public int InfCount { get; set; }
        public eCustomerType CustomerType { get; set; }
        public eSubSoftwareMark SubMark { get; set; }
        public Guid UserId { get; set; }
    }

    /// <summary>A file received by Dump/Send, unzipped.</summary>
    public sealed class DumpFile
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }

    /// <summary>The patients an author shared under one share id (the QR code's text).</summary>
    public sealed class Share
    {
        public Guid AuthorId { get; set; }
        public List<Guid> PatientIds { get; set; }
    }

    public sealed class ServerState
    {
        long clock;
        readonly Dictionary<(Guid, string), Dictionary<Guid, Row>> tables = new Dictionary<(Guid, string), Dictionary<Guid, Row>>();
        readonly Dictionary<(Guid, Guid, string), Dictionary<Guid, long>> acknowledged = new Dictionary<(Guid, Guid, string), Dictionary<Guid, long>>();

        public Dictionary<string, Account> Accounts { get; } = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<Guid, byte[]> MediaFiles { get; } = new Dictionary<Guid, byte[]>();
        public Dictionary<Guid, Share> Shares { get; } = new Dictionary<Guid, Share>();
        public Dictionary<Guid, HashSet<Guid>> ConfirmedImports { get; } = new Dictionary<Guid, HashSet<Guid>>();
        public Dictionary<Guid, HashSet<Guid>> ConfirmedShares { get; } = new Dictionary<Guid, HashSet<Guid>>();
        public Dictionary<Guid, byte[]> Exports { get; } = new Dictionary<Guid, byte[]>();
        public Dictionary<Guid, List<DumpFile>> Dumps { get; } = new Dictionary<Guid, List<DumpFile>>();
        public List<string> Mails { get; } = new List<string>();

        /// <summary>Nothing is sent: the mail is recorded and printed on the server's console.</summary>
        public void SendMail(string _mail)
        {
            Mails.Add(_mail);
            Console.WriteLine("mail " + _mail);
        }

        /// <summary>The key the app encrypts its dumps with; one per server run.</summary>
        public string DumpPassword { get; } = Convert.ToBase64String(RandomNumberGenerator.GetBytes(18));

        /// <summary>The latest version given to a row.</summary>
        public long Clock => clock;

        public Dictionary<Guid, Row> Table(Guid _author, string _table) => GetOrAdd(tables, (_author, _table));

        /// <summary>
        /// A table's rows as an author's pulls see them: his own, and, whoever pushed them, the rows
        /// of the patients he holds (those he pushed, those he received by a share). A row is a
        /// patient's when it names him (PatientId), when one of his rows names it (an event's vital
        /// sign, care act, wound, media or author, the patient's photo) or when it names one of his
        /// rows (a sequence association's sequence). A row several authors keep: its latest version.
        /// </summary>
        public Dictionary<Guid, Row> Rows(Guid _reader, string _table)
        {
            var held = Table(_reader, "Patient").Keys.Concat(ConfirmedShares.GetValueOrDefault(_reader) ?? Enumerable.Empty<Guid>()).ToHashSet();
            var heldRows = tables.Values.SelectMany(rows => rows).Where(kv => PatientOf(kv.Value.Json) is Guid patient && held.Contains(patient)).ToList();
            var heldIds = heldRows.Select(kv => kv.Key).ToHashSet();
            var named = heldRows.SelectMany(kv => Ids(kv.Value.Json)).ToHashSet();
            var visible = new Dictionary<Guid, Row>();
            foreach (var ((author, table), rows) in tables)
                if (table == _table)
                    foreach (var (id, row) in rows)
                        if ((author == _reader || named.Contains(id) || Ids(row.Json).Any(heldIds.Contains))
                            && !(visible.TryGetValue(id, out Row kept) && kept.Version > row.Version))
                            visible[id] = row;
            return visible;
        }

        static IEnumerable<Guid> Ids(JObject _json)
            => _json.Properties().Select(p => p.Value is JValue value && Guid.TryParse(value.ToString(), out Guid id) ? id : Guid.Empty).Where(id => id != Guid.Empty);

        public Dictionary<Guid, long> Acknowledged(Guid _author, Guid _device, string _table) => GetOrAdd(acknowledged, (_author, _device, _table));

        /// <summary>
        /// Stores a row under a new version; the device that sent it already has it (Guid.Empty:
        /// a change made by the server itself, which every device gets).
        /// </summary>
        public Row Save(Guid _author, Guid _device, string _table, Guid _id, JObject _json, bool _deleted)
        {
            var row = new Row { Json = _json, Version = ++clock, Deleted = _deleted };
            Table(_author, _table)[_id] = row;
            if (_device != Guid.Empty)
                Acknowledged(_author, _device, _table)[_id] = row.Version;
            return row;
        }

        public Account FindAccount(Guid _userId)
        {
            foreach (var account in Accounts.Values)
                if (account.UserId == _userId)
                    return account;
            return null;
        }

        public static TValue GetOrAdd<TKey, TValue>(Dictionary<TKey, TValue> _map, TKey _key) where TValue : new()
        {
            if (!_map.TryGetValue(_key, out var value))
                _map[_key] = value = new TValue();
            return value;
        }

        public static string Hash(string _password)
            => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(_password ?? "")));

        /// <summary>A version as the 8 bytes the app keeps (V2 LastPull, V1 TS), big-endian like a SQL rowversion.</summary>
        public static byte[] Stamp(long _version)
        {
            var bytes = BitConverter.GetBytes(_version);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>0 (before everything) when the app sends no stamp or one the server did not make.</summary>
        public static long FromStamp(byte[] _stamp)
        {
            if (_stamp == null || _stamp.Length != 8)
                return 0;
            var bytes = (byte[])_stamp.Clone();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToInt64(bytes, 0);
        }

        /// <summary>The patient a row belongs to, when its JSON names one.</summary>
        public static Guid? PatientOf(JObject _json)
        {
            var token = _json["PatientId"];
            return token != null && token.Type != JTokenType.Null && Guid.TryParse(token.ToString(), out var id) ? id : (Guid?)null;
        }
    }
}
