#!/usr/bin/env python3
"""SMTP stand-in: a small SMTP receiver on 127.0.0.1 in place of the mail server EmailService (010)
sends to (smtp.163.com:25, which can't be reached here). Own code, hand-written (python's smtpd is
gone in 3.12): EHLO/HELO, MAIL FROM, RCPT TO, DATA, RSET, NOOP, QUIT; no AUTH is offered, so the
client sends without logging in. Each mail is kept in --dir as <n>.eml (as received) and <n>.json
(envelope, decoded From, To, Subject and text body) and a line is printed.

    python3 stubs/SmtpStandIn/smtp.py [--port 2525] [--dir mails]
"""
import argparse
import email
import email.policy
import json
import os
import socketserver


class Session(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode())

    def handle(self):
        self.reply("220 127.0.0.1 SMTP stand-in")
        sender, rcpts = None, []
        while True:
            line = self.rfile.readline()
            if not line:
                return
            command = line.decode("utf-8", "replace").strip()
            verb = command[:4].upper()
            if verb == "EHLO":
                self.reply("250-127.0.0.1")
                self.reply("250 8BITMIME")
            elif verb == "HELO":
                self.reply("250 127.0.0.1")
            elif verb == "MAIL":
                sender, rcpts = command.split(":", 1)[1].strip(), []
                self.reply("250 OK")
            elif verb == "RCPT":
                rcpts.append(command.split(":", 1)[1].strip())
                self.reply("250 OK")
            elif verb == "DATA":
                if sender is None or not rcpts:
                    self.reply("503 MAIL and RCPT first")
                    continue
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                data = []
                while True:
                    line = self.rfile.readline()
                    if not line or line in (b".\r\n", b".\n"):
                        break
                    data.append(line[1:] if line.startswith(b"..") else line)
                self.server.keep(sender, rcpts, b"".join(data))
                sender, rcpts = None, []
                self.reply("250 OK queued")
            elif verb in ("RSET", "NOOP"):
                if verb == "RSET":
                    sender, rcpts = None, []
                self.reply("250 OK")
            elif verb == "QUIT":
                self.reply("221 Bye")
                return
            else:
                self.reply("502 Command not implemented")


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True

    def __init__(self, port, folder):
        super().__init__(("127.0.0.1", port), Session)
        self.folder = folder
        os.makedirs(folder, exist_ok=True)

    def keep(self, sender, rcpts, raw):
        n = len([f for f in os.listdir(self.folder) if f.endswith(".eml")]) + 1
        msg = email.message_from_bytes(raw, policy=email.policy.default)
        part = msg.get_body(preferencelist=("plain", "html"))
        record = {"mailFrom": sender, "rcptTo": rcpts, "from": str(msg["From"]), "to": str(msg["To"]),
                  "subject": str(msg["Subject"]), "body": part.get_content() if part is not None else ""}
        with open(os.path.join(self.folder, "%d.eml" % n), "wb") as f:
            f.write(raw)
        with open(os.path.join(self.folder, "%d.json" % n), "w", encoding="utf-8") as f:
            json.dump(record, f, ensure_ascii=False)
        print("mail %d from %s to %s: %s" % (n, sender, ",".join(rcpts), record["subject"]), flush=True)


def main():
    parser = argparse.ArgumentParser(description="SMTP stand-in")
    parser.add_argument("--port", type=int, default=2525)
    parser.add_argument("--dir", default="mails")
    args = parser.parse_args()
    server = Server(args.port, args.dir)
    print("SMTP on 127.0.0.1:%d, mails in %s" % (args.port, os.path.abspath(args.dir)), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
