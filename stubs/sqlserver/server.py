#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which can't be had here: a small TDS 7.4 server that hands
the SQL it receives to SQLite, one SQLite file per database in a data folder.

It speaks only what the plug-in's SqlClient calls send: PRELOGIN (no encryption), LOGIN7 checked
against one user and password, SQL batches and RPC sp_executesql, results as COLMETADATA, ROW and
DONE, failures as ERROR tokens. It translates only the T-SQL forms the plug-in sends that SQLite
lacks: DELETE without FROM, N'...' literals, (max) type lengths, CREATE DATABASE, sys.databases
and INFORMATION_SCHEMA.TABLES.

Usage: python3 server.py --port 1433 --user sa --password secret --data ./data
"""
import argparse
import os
import re
import socketserver
import sqlite3
import struct

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
CURCMD = {"SELECT": 0xC1, "INSERT": 0xC3, "DELETE": 0xC4, "UPDATE": 0xC5}


def ucs2(text):
    return text.encode("utf-16-le")


def b_varchar(text):
    return bytes([len(text)]) + ucs2(text)


def token(kind, body):
    return bytes([kind]) + struct.pack("<H", len(body)) + body


def done(kind=0xFD, status=0, curcmd=0, count=0):
    return bytes([kind]) + struct.pack("<HHQ", status, curcmd, count)


def error(number, message, severity=16):
    body = struct.pack("<iBB", number, 1, severity) + struct.pack("<H", len(message)) + ucs2(message)
    return token(0xAA, body + b_varchar("sqlserver-stub") + b_varchar("") + struct.pack("<i", 1))


def plp(data):
    if data is None:
        return b"\xff" * 8
    out = struct.pack("<Q", len(data))
    if data:
        out += struct.pack("<I", len(data)) + data
    return out + b"\x00" * 4


class Reader:
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, size):
        self.pos += size
        return self.data[self.pos - size:self.pos]

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def plp(self):
        if self.unpack("<Q") == 0xFFFFFFFFFFFFFFFF:
            return None
        out = b""
        while True:
            size = self.unpack("<I")
            if size == 0:
                return out
            out += self.take(size)

    def value(self):
        """A parameter's TYPE_INFO and value, for the types AddWithValue sends."""
        kind = self.unpack("<B")
        if kind in (0xE7, 0xEF, 0xA7, 0xAF, 0xA5, 0xAD):  # n/var/char, var/binary
            maxlen = self.unpack("<H")
            text = kind in (0xE7, 0xEF, 0xA7, 0xAF)
            if text:
                self.take(5)
            if maxlen == 0xFFFF:
                raw = self.plp()
            else:
                size = self.unpack("<H")
                raw = None if size == 0xFFFF else self.take(size)
            if raw is None or not text:
                return raw
            return raw.decode("utf-16-le" if kind in (0xE7, 0xEF) else "cp1252")
        if kind in (0x26, 0x6D, 0x68):  # INTN, FLTN, BITN
            self.take(1)
            size = self.unpack("<B")
            if size == 0:
                return None
            raw = self.take(size)
            if kind == 0x6D:
                return struct.unpack("<d" if size == 8 else "<f", raw)[0]
            return int.from_bytes(raw, "little", signed=size > 1)
        raise ValueError("unsupported parameter type 0x%02X" % kind)


def column_kind(values):
    sample = next((v for v in values if v is not None), "")
    if isinstance(sample, bool) or isinstance(sample, int):
        return "int"
    return {float: "float", bytes: "binary"}.get(type(sample), "text")


def encode_value(kind, value):
    if kind == "int":
        return b"\x00" if value is None else b"\x08" + struct.pack("<q", int(value))
    if kind == "float":
        return b"\x00" if value is None else b"\x08" + struct.pack("<d", float(value))
    if kind == "binary":
        return plp(None if value is None else value if isinstance(value, bytes) else str(value).encode())
    return plp(None if value is None else ucs2(value if isinstance(value, str) else str(value)))


def result_set(names, rows):
    kinds = [column_kind([row[i] for row in rows]) for i in range(len(names))]
    meta = struct.pack("<H", len(names))
    for name, kind in zip(names, kinds):
        meta += struct.pack("<IH", 0, 1)
        meta += {"int": b"\x26\x08", "float": b"\x6D\x08", "binary": b"\xA5\xFF\xFF",
                 "text": b"\xE7\xFF\xFF" + COLLATION}[kind]
        meta += b_varchar(name[:255])
    out = b"\x81" + meta
    for row in rows:
        out += b"\xD1" + b"".join(encode_value(k, v) for k, v in zip(kinds, row))
    return out


class Session(socketserver.BaseRequestHandler):
    packet_size = 4096

    def receive(self):
        data = b""
        while True:
            header = self.read_exact(8)
            if header is None:
                return None, None
            body = self.read_exact(struct.unpack(">H", header[2:4])[0] - 8)
            if body is None:
                return None, None
            data += body
            if header[1] & 1:
                return header[0], data

    def read_exact(self, size):
        out = b""
        while len(out) < size:
            chunk = self.request.recv(size - len(out))
            if not chunk:
                return None
            out += chunk
        return out

    def send(self, payload, kind=0x04):
        step = self.packet_size - 8
        chunks = [payload[i:i + step] for i in range(0, len(payload), step)] or [b""]
        for number, chunk in enumerate(chunks, 1):
            last = 1 if number == len(chunks) else 0
            self.request.sendall(struct.pack(">BBHHBB", kind, last, len(chunk) + 8, 0, number % 256, 0) + chunk)

    def handle(self):
        self.db = None
        while True:
            kind, data = self.receive()
            if kind is None:
                break
            if kind == 0x12:
                self.send(self.prelogin())
            elif kind == 0x10:
                reply, ok = self.login(data)
                self.send(reply)
                if not ok:
                    break
            elif kind in (0x01, 0x03) and self.db is not None:
                self.send(self.batch(data) if kind == 0x01 else self.rpc(data))
            elif kind == 0x06:
                self.send(done(status=0x20))
            else:
                self.send(error(4002, "The incoming tabular data stream (TDS) protocol stream is incorrect.") + done(status=2))
        if self.db is not None:
            self.db.close()

    def prelogin(self):
        options = [(0, bytes([13, 0, 0x07, 0xD0, 0, 0])), (1, b"\x02"), (2, b"\x00"), (3, b""), (4, b"\x00")]
        offset, head, body = 5 * len(options) + 1, b"", b""
        for option, value in options:
            head += struct.pack(">BHH", option, offset + len(body), len(value))
            body += value
        return head + b"\xFF" + body

    def login(self, data):
        def field(pos):
            offset, length = struct.unpack("<HH", data[pos:pos + 4])
            return data[offset:offset + 2 * length]

        self.packet_size = struct.unpack("<I", data[8:12])[0] or 4096
        user = field(40).decode("utf-16-le")
        password = bytes((((b ^ 0xA5) << 4) & 0xF0) | ((b ^ 0xA5) >> 4) for b in field(44)).decode("utf-16-le")
        database = field(68).decode("utf-16-le") or "master"
        sspi = struct.unpack("<H", data[80:82])[0]
        if sspi or user != self.server.user or password != self.server.password:
            return error(18456, "Login failed for user '%s'." % user, 14) + done(status=2), False
        path = self.server.path(database)
        if database != "master" and not os.path.exists(path):
            return error(4060, 'Cannot open database "%s" requested by the login. The login failed.' % database, 11) + done(status=2), False
        self.db = sqlite3.connect(":memory:" if database == "master" else path, isolation_level=None, timeout=10)
        size = str(self.packet_size)
        reply = token(0xE3, b"\x01" + b_varchar(database) + b_varchar("master"))
        reply += token(0xE3, b"\x07\x05" + COLLATION + b"\x00")
        reply += token(0xE3, b"\x04" + b_varchar(size) + b_varchar(size))
        reply += token(0xAD, b"\x01" + bytes([0x74, 0, 0, 4]) + b_varchar("Microsoft SQL Server") + bytes([13, 0, 0, 0]))
        return reply + done(), True

    def batch(self, data):
        skip = struct.unpack("<I", data[:4])[0]
        return self.execute(data[skip:].decode("utf-16-le"), {}, 0xFD)

    def rpc(self, data):
        reader = Reader(data, struct.unpack("<I", data[:4])[0])
        size = reader.unpack("<H")
        if size == 0xFFFF:
            reader.take(2)
        else:
            reader.take(2 * size)
        reader.take(2)
        params = []
        while reader.pos < len(data) and data[reader.pos] not in (0x80, 0xFF):
            name = reader.take(2 * reader.unpack("<B")).decode("utf-16-le")
            reader.take(1)
            params.append((name, reader.value()))
        values = {name.lstrip("@"): value for name, value in params[2:]}
        reply = self.execute(params[0][1], values, 0xFF)
        return reply + b"\x79" + struct.pack("<i", 0) + done(0xFE)

    def execute(self, sql, params, kind):
        more = 1 if kind == 0xFF else 0
        try:
            sql, verb = self.translate(sql.strip())
            if sql is None:
                return done(kind, more, 0, 0)
            cursor = self.db.execute(sql, params)
            if cursor.description is not None:
                rows = cursor.fetchall()
                return result_set([d[0] for d in cursor.description], rows) + done(kind, more | 0x10, 0xC1, len(rows))
            return done(kind, more | 0x10, CURCMD.get(verb, 0), max(cursor.rowcount, 0))
        except (sqlite3.Error, ValueError) as exc:
            return error(50000, str(exc)) + done(kind, more | 2)

    def translate(self, sql):
        verb = sql.split(None, 1)[0].upper() if sql else ""
        created = re.match(r"CREATE\s+DATABASE\s+\[?([^\]\s;]+)\]?", sql, re.I)
        if created:
            sqlite3.connect(self.server.path(created.group(1))).close()
            return None, verb
        sql = re.sub(r"^DELETE\s+(?!FROM\b)", "DELETE FROM ", sql, flags=re.I)
        sql = re.sub(r"\bN'", "'", sql)
        sql = re.sub(r"\(\s*max\s*\)", "", sql, flags=re.I)
        names = ["master"] + sorted(f[:-7] for f in os.listdir(self.server.data) if f.endswith(".sqlite"))
        databases = " UNION ALL ".join("SELECT '%s' AS name" % n.replace("'", "''") for n in names)
        sql = re.sub(r"\bsys\.databases\b", "(%s)" % databases, sql, flags=re.I)
        sql = re.sub(r"\bINFORMATION_SCHEMA\.TABLES\b", "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')", sql, flags=re.I)
        return sql, verb


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True

    def path(self, database):
        return os.path.join(self.data, database + ".sqlite")


def main():
    parser = argparse.ArgumentParser(description=__doc__.split("\n")[0])
    parser.add_argument("--port", type=int, default=1433)
    parser.add_argument("--user", default="sa")
    parser.add_argument("--password", default="")
    parser.add_argument("--data", default="data")
    args = parser.parse_args()
    os.makedirs(args.data, exist_ok=True)
    server = Server(("127.0.0.1", args.port), Session)
    server.user, server.password, server.data = args.user, args.password, args.data
    print("listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
