#!/usr/bin/env python3
"""Stand-in for SQL Server: a small TDS (MS-TDS 7.x) server on 127.0.0.1:1433.

SQL Server cannot be had on these machines, so this script answers the program's
System.Data.SqlClient in its place. It speaks only as much TDS as that client sends: PRELOGIN
(answering that encryption is not supported, so nothing is encrypted), LOGIN7 and SQL_BATCH. Every
batch is run by SQLite, in an in-memory database built at start from src/Customers.sql and filled
from src/Customers.csv; results go back as NVARCHAR columns, and a statement that fails goes back
as an error with SQLite's message. Any login and password are accepted.
"""
import csv
import os
import socketserver
import sqlite3
import struct
import sys
import threading

SRC = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src')
ADDRESS = ('127.0.0.1', 1433)

# Packet types.
SQL_BATCH, REPLY, LOGIN7, PRELOGIN = 0x01, 0x04, 0x10, 0x12
# Tokens.
COLMETADATA, ERROR, LOGINACK, ROW, ENVCHANGE, DONE = 0x81, 0xAA, 0xAD, 0xD1, 0xE3, 0xFD
DONE_ERROR, DONE_COUNT = 0x02, 0x10
NVARCHAR, NVARCHAR_MAX_BYTES = 0xE7, 8000
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS


def load_database():
    db = sqlite3.connect(':memory:', check_same_thread=False)
    with open(os.path.join(SRC, 'Customers.sql'), encoding='utf-8') as schema:
        db.executescript(schema.read())
    with open(os.path.join(SRC, 'Customers.csv'), encoding='utf-8', newline='') as data:
        rows = list(csv.reader(data))
    columns = ', '.join('[%s]' % name for name in rows[0])
    marks = ', '.join('?' for _ in rows[0])
    db.executemany('INSERT INTO [Customers] (%s) VALUES (%s)' % (columns, marks), rows[1:])
    db.commit()
    return db


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def us_varchar(text):
    return struct.pack('<H', len(text)) + text.encode('utf-16-le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(status, count=0):
    return bytes([DONE]) + struct.pack('<HHQ', status, 0, count)


def prelogin_reply():
    options = [(0x00, bytes([16, 0, 0, 0, 0, 0])),  # VERSION
               (0x01, bytes([0x02])),                 # ENCRYPTION: not supported
               (0x02, bytes([0])),                    # INSTOPT
               (0x04, bytes([0]))]                    # MARS: off
    head, body = b'', b''
    for option, value in options:
        head += struct.pack('>BHH', option, len(options) * 5 + 1 + len(body), len(value))
        body += value
    return head + b'\xff' + body


def login_reply(login):
    """Accepts the login, taking the client's TDS version, packet size and database."""
    version, packet_size = struct.unpack_from('<II', login, 4)
    offset, length = struct.unpack_from('<HH', login, 68)
    database = login[offset:offset + 2 * length].decode('utf-16-le')
    reply = (token(ENVCHANGE, bytes([1]) + b_varchar(database) + b_varchar('master'))
             + token(ENVCHANGE, bytes([7, len(COLLATION)]) + COLLATION + bytes([0]))
             + token(ENVCHANGE, bytes([4]) + b_varchar(str(packet_size)) + b_varchar(str(packet_size)))
             + token(LOGINACK, bytes([1]) + struct.pack('>I', version) + b_varchar('sqlserver.py') + bytes([16, 0, 0, 0]))
             + done(0))
    return reply, packet_size


def batch_reply(db, lock, batch):
    """Runs the batch's SQL text (after the ALL_HEADERS block) in SQLite."""
    headers_length = struct.unpack_from('<I', batch)[0]
    sql = batch[headers_length:].decode('utf-16-le')
    try:
        with lock:
            cursor = db.execute(sql)
            rows = cursor.fetchall()
            db.commit()
    except sqlite3.Error as error:
        message = str(error)
        body = (struct.pack('<IBB', 50000, 1, 16) + us_varchar(message) + b_varchar('sqlserver.py')
                + b_varchar('') + struct.pack('<I', 1))
        return token(ERROR, body) + done(DONE_ERROR)
    if cursor.description is None:
        return done(DONE_COUNT, max(cursor.rowcount, 0))
    reply = bytes([COLMETADATA]) + struct.pack('<H', len(cursor.description))
    for column in cursor.description:
        reply += struct.pack('<IHBH', 0, 0x0001, NVARCHAR, NVARCHAR_MAX_BYTES) + COLLATION + b_varchar(column[0])
    for row in rows:
        reply += bytes([ROW])
        for value in row:
            if value is None:
                reply += b'\xff\xff'
            else:
                data = str(value).encode('utf-16-le')
                reply += struct.pack('<H', len(data)) + data
    return reply + done(DONE_COUNT, len(rows))


class Handler(socketserver.BaseRequestHandler):
    packet_size = 4096

    def receive(self, count):
        data = b''
        while len(data) < count:
            part = self.request.recv(count - len(data))
            if not part:
                return None
            data += part
        return data

    def receive_message(self):
        """Returns the type and the payload of the next message, which may span packets."""
        payload = b''
        while True:
            header = self.receive(8)
            if header is None:
                return None, None
            kind, status, length = struct.unpack('>BBH', header[:4])
            payload += self.receive(length - 8)
            if status & 0x01:
                return kind, payload

    def send(self, payload):
        room = self.packet_size - 8
        parts = [payload[i:i + room] for i in range(0, len(payload), room)] or [b'']
        for number, part in enumerate(parts, 1):
            status = 0x01 if number == len(parts) else 0x00
            self.request.sendall(struct.pack('>BBHHBB', REPLY, status, len(part) + 8, 0, number % 256, 0) + part)

    def handle(self):
        while True:
            kind, payload = self.receive_message()
            if kind == PRELOGIN:
                self.send(prelogin_reply())
            elif kind == LOGIN7:
                reply, packet_size = login_reply(payload)
                self.send(reply)
                self.packet_size = packet_size
            elif kind == SQL_BATCH:
                self.send(batch_reply(self.server.db, self.server.lock, payload))
            else:
                return


def main():
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(ADDRESS, Handler)
    server.daemon_threads = True
    server.db, server.lock = load_database(), threading.Lock()
    print('SQL Server stand-in listening on %s:%d' % ADDRESS, file=sys.stderr, flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
