/*
 * Builds a pair of CouchDB replication documents from the dialog's text boxes and shows them as
 * JSON, with copy buttons for the results. Tiklandi_Hesapla checks the inputs, puts the user name
 * and password into the remote URL, and fills two dictionaries: one replicating remote to local
 * and one local to remote. The two copy handlers read the output boxes that Tiklandi_Hesapla fills
 * and put their text on the clipboard.
 */
using cyrivio;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3.Dil;
using Obnero.Ortak;
using System;
using System.Collections.Generic;

namespace Is3 {
    public partial class bskWnd_Replicator_CouchDb : MyDialogPresenter {
        public bskWnd_Replicator_CouchDb() {
            InitializeComponent();
        }

        private async void Tiklandi_Hesapla(object sender, RoutedEventArgs e) {
            string _prefix = tb_prefix.Text.SafeString();
            string _remote = tb_remote_database.Text.SafeString();
            string _local = tb_local_database.Text.SafeString();
            string _user = tb_user.Text.SafeString();
            string _pwd = tb_password.Text.SafeString();
            
            // Only the remote address, user and password are required; an empty local database
            // name or prefix still produces documents.
            if (_remote == OrtElz.BOSH ||
                _user == OrtElz.BOSH ||
                _pwd == OrtElz.BOSH) {
                // The error is shown and nothing in the output boxes changes.
                await UzantilarOrtak.isHaltProcessingNeeded(
                    _IslemSonucu.fnCiktiHata(enYazilar.referansCouchdbReplicatorDoc_theseFieldsShouldntBeEmpty),
                    true);
                return;
            }

            if (!_remote.StartsWith(OrtElz.http) && !_remote.StartsWith(OrtElz.https)) {
                await UzantilarOrtak.isHaltProcessingNeeded(
                    _IslemSonucu.fnCiktiHata(enYazilar.referansCouchdbReplicatorDoc_remoteShouldStartWith),
                    true);
                return;
            }

            // The matched scheme prefix is kept so it can be cut from the address and put back in
            // front of the credentials.
            string _http_tipi = OrtElz.http;
            if (_remote.StartsWith(OrtElz.https)) {
                _http_tipi = OrtElz.https;
            }

            // The result is scheme, user, ":", password, "@", then the rest of the original
            // address.
            _remote = _http_tipi + _user + ":" + _pwd + "@" + _remote.Remove(0, _http_tipi.Length);

            string _field_id_1 = klYazi.ToYazi(enYazilar.referansCouchdbReplicatorDoc_fromLocalToRemote);
            string _field_id_2 = klYazi.ToYazi(enYazilar.referansCouchdbReplicatorDoc_fromRemoteToLocal);

            // With an empty prefix both ids stay as the bare localized texts.
            if (_prefix != OrtElz.BOSH) {
                _field_id_1 = _prefix + "_" + _field_id_1;
                _field_id_2 = _prefix + "_" + _field_id_2;
            }

            // Continuous replication into an existing target, since create_target is false.
            Dictionary<string, object> _doc2 = new Dictionary<string, object> {
                { ForCouchDb.FLD._id, _field_id_2 },
                { ForCouchDb.FLD.source, _remote },
                { ForCouchDb.FLD.target, _local },
                { ForCouchDb.FLD.create_target, false },
                { ForCouchDb.FLD.continuous, true }
            };

            Dictionary<string, object> _doc1 = new Dictionary<string, object> {
                { ForCouchDb.FLD._id, _field_id_1 },
                { ForCouchDb.FLD.source, _local },
                { ForCouchDb.FLD.target, _remote },
                { ForCouchDb.FLD.create_target, false },
                { ForCouchDb.FLD.continuous, true }
            };

            // Serialized with the second argument true, for display and copying.
            netije_remote_to_local.Text = HelperJson.JsonSerialize(_doc2, true);
            netije_local_to_remote.Text = HelperJson.JsonSerialize(_doc1, true);
        }

        private async void tiklandi_copy_uzakdaky(object sender, RoutedEventArgs e) {
            string _ = netije_remote_to_local.Text.SafeString();
            // Empty output means nothing has been generated yet, so the clipboard is left alone.
            if (_ == OrtElz.BOSH) {
                return;
            }
            await OrtElz.OnZalsafenPlatform.Clipboard_SetText( _ );
        }

        private async void tiklandi_copy_yerli(object sender, RoutedEventArgs e) {
            string _ = netije_local_to_remote.Text.SafeString();
            if (_ == OrtElz.BOSH) {
                return;
            }
            await OrtElz.OnZalsafenPlatform.Clipboard_SetText(_);
        }
    }
}
